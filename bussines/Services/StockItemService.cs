/*
 * Saves stock items through BaseService and links each new item to crops through
 * CropRelationshipService; category, relation and stock-status reads pass the inherited Repository
 * to static StockItemRepository queries.
 */
using Data.Enums;
using Data.Models;
using Data.Repositories;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace bussines.Services
{
    public class StockItemService : BaseService<StockItem>
    {
        public async Task<long> PutStockItemWithRelation(StockItem model, int[] cropRelation)
        {
            CropRelationshipService service = new CropRelationshipService();
            long id = base.Put(model).Result;// сохраняет данные

            // One relationship per array entry, all with the item's CompanyId: [4, 7] gives rows
            // with CropId 4 and 7; duplicates repeat rows, an empty array adds none, and null
            // throws after the item is already saved.
            foreach (var item in cropRelation)
            {
                await service.Put(new CropRelationship()
                {
                    CompanyId = model.CompanyId,
                    CropId = item,
                    StockItemId = id
                });// сохраняет существующие виды зоны посева 
            }
            return id;
        }

        public async Task<IEnumerable<StockItem>> GetAllCategory(long idCategory, long CompanyId)
        {
            return await StockItemRepository.GetAllCategory(Repository, idCategory, CompanyId);
        }

        public async Task<IEnumerable<StockItem>> GetCategoryByRelation(long idCategory, long idRelation)
        {
            return await StockItemRepository.GetCategoryByRelation(Repository, idCategory, idRelation);
        }

        public async Task<IEnumerable<StockStatus>> GetStockStatus(long CompanyId)
        {
            return await StockItemRepository.GetStockStatus(Repository, CompanyId);
        }
    }
}
