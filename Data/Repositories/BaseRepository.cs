/*
 * Generic Dapper CRUD for any BaseModel type, where the SQL table name is always the model's class
 * name. Each method opens its own connection from ConnectionManager, runs synchronous Dapper calls
 * and wraps the result in a finished Task. Properties marked ForeignKeys are kept out of the main
 * table and stored in a link table named "{Model}To{Related}". GetById reads those link rows,
 * Create writes them, and Update falls back to Create when the model has no positive Id.
 */
using Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using System.Data.SqlClient;
using Data.Models;
using System.Reflection;
using Data.Attributes;

namespace Data.Repositories
{
    public class BaseRepository<T> : IRepository<T> where T : BaseModel
    {
        public virtual async Task<IEnumerable<T>> GetAll(long CompanyId)
        {
            using (var cn = ConnectionManager.GetConnection())
            {
                cn.Open();

                var props = typeof(T).GetProperties();
                var sql = "";

                // The CompanyId filter is applied only when T has a property with exactly that
                // name; otherwise every row in the table is returned and the argument is ignored.
                if (Array.Exists(props, col => col.Name == "CompanyId"))
                {
                    sql = string.Format(@"SELECT * FROM [{0}] WHERE CompanyId = @CompanyId", typeof(T).Name);
                    return await Task.FromResult(cn.Query<T>(sql, param: new { CompanyId }));
                }
                else
                {
                    sql = string.Format(@"SELECT * FROM [{0}]", typeof(T).Name);
                    return await Task.FromResult(cn.Query<T>(sql));
                }


            }
        }

        public virtual async Task<T> GetById(long id)
        {
            using (var cn = ConnectionManager.GetConnection())
            {
                cn.Open();

                var tableName = typeof(T).Name;

                var sql = string.Format(@"SELECT * FROM [{0}] WHERE Id = @Id", tableName);

                T item = cn.Query<T>(sql, new { Id = id }, commandTimeout: null).FirstOrDefault();

                if (item == null)
                {
                    return null;
                }

                // Properties are found by their ForeignKeys attribute, but only those typed
                // exactly IEnumerable<long> are filled below.
                var foreignKeyProps = item.GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(ForeignKeys), false).Any());

                foreach (var prop in foreignKeyProps)
                {
                    if (prop.PropertyType == typeof(IEnumerable<long>))
                    {
                        // Example: for Address with a ForeignKeys name of Tag, this reads "SELECT
                        // TagId FROM [AddressToTag] WHERE AddressId = @Id".
                        var relatedTable = this.GetTableByAttribute();
                        var TablaRelacion = string.Format(@"{0}To{1}", tableName, relatedTable);
                        var KeyForeignKey = string.Format(@"{0}Id", tableName);
                        
                        sql = string.Format(@"SELECT {2}Id FROM [{0}] WHERE {1} = @Id", TablaRelacion , KeyForeignKey, relatedTable);
                        
                        prop.SetValue(item, cn.Query<long>(sql, new { Id = id }));
                    }
                }

                return await Task.FromResult(item);
            }
        }

        /// <summary>
        /// Busca el nombre de la tabla a unir en la relación con Id de Attributes
        /// </summary>
        /// <returns>Nombre de la tabla.</returns>
        private string GetTableByAttribute()
        {
            // The attribute is read from the model class T, not from the property, so every
            // ForeignKeys property of one model maps to the same related table. T must carry the
            // attribute for this to return a name.
            var attrb = (
                Attribute.GetCustomAttribute(typeof(T), typeof(ForeignKeys)) as ForeignKeys);

            return attrb.Name;
        }

        public virtual async Task<long> Create(T model)
        {
            using (var cn = ConnectionManager.GetConnection())
            {
                cn.Open();

                var props = typeof(T).GetProperties();
                var tableName = typeof(T).Name;
                // Id, IgnoreDB and ForeignKeys properties are left out; each remaining property
                // name serves as both the column name and the Dapper parameter name bound from the
                // model.
                var columns = props.Where(p => p.Name != "Id" && !p.GetCustomAttributes(false).Any(a => a.GetType() == typeof(IgnoreDB) || a.GetType() == typeof(ForeignKeys))).Select(p => p.Name).ToList();
                // SCOPE_IDENTITY returns the identity generated by this INSERT, which Single reads
                // as the new row's id.
                var sql = string.Format(@"INSERT INTO [{0}] ({1}) VALUES ({2}); SELECT CAST(SCOPE_IDENTITY() AS BIGINT)", tableName, string.Join(", ", columns), string.Join(", ", columns.Select(p => string.Format(@"@{0}", p))));
                var id = cn.Query<long>(sql, model).Single();

                var foreignKeyProps = props.Where(p => p.GetCustomAttributes(typeof(ForeignKeys), false).Any());

                foreach (var prop in foreignKeyProps)
                {
                    var values = prop.GetValue(model) as IEnumerable<long>;
                    // A null collection writes no link rows. An empty collection also writes none.
                    if (values == null)
                    {
                        continue;
                    }

                    var relatedTable = this.GetTableByAttribute();
                    // Example: Address linked to Tag gives the columns AddressId and TagId, with
                    // one row inserted per value holding the new id and that value.
                    var keys = new[] { string.Format(@"{0}Id", tableName), string.Format(@"{0}Id", relatedTable) };
                    var relationSql = string.Format(@"INSERT INTO [{0}To{1}] ({2}) VALUES ({3})", tableName, relatedTable, string.Join(", ", keys), string.Join(", ", keys.Select(c => string.Format(@"@{0}", c))));

                    foreach (var value in values)
                    {
                        var parameters = new DynamicParameters();
                        parameters.Add(keys[0], id);
                        parameters.Add(keys[1], value);
                        cn.Execute(relationSql, parameters);
                    }
                }

                return await Task.FromResult(id);
            }
        }

        public virtual async Task<long> Update(T model)
        {
            using (var cn = ConnectionManager.GetConnection())
            {
                cn.Open();
                // An Id of zero or below is treated as a new record, so the model is inserted and
                // its new identity returned instead of model.Id.
                if (model.Id > 0)
                {
                    var props = typeof(T).GetProperties().Where(p => p.Name != "Id" && !p.GetCustomAttributes(false).Any(a => a.GetType() == typeof(IgnoreDB) || a.GetType() == typeof(ForeignKeys)));
                    var columns = props.Select(p => string.Format(@"{0} = @{0}", p.Name)).ToList();
                    // @Id and the SET parameters are all bound from the model's own properties.
                    var sql = string.Format(@"UPDATE [{0}] SET {1} WHERE Id = @Id", typeof(T).Name, string.Join(", ", columns));
                    cn.Query<long>(sql, model);
                }
                else
                {
                    return await this.Create(model);
                }
                return await Task.FromResult(model.Id);
            }
        }

        public virtual async Task Delete(long id)
        {
            using (var cn = ConnectionManager.GetConnection())
            {
                cn.Open();
                // Only the row in the model's own table is deleted here; link-table rows are not
                // touched.
                var sql = string.Format(@"DELETE FROM [{0}] WHERE Id = @Id", typeof(T).Name);
                cn.Execute(sql, new { Id = id });
            }
            await Task.FromResult<object>(null);
        }
    }
}
