/*
 * Stored model with only the Id and CreatedAt it gets from BaseModel.
 */
namespace Data.Models
{
    public class Warehouse : BaseModel
    {
    }
}
