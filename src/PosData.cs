/*
 * Single access point for the terminal's PosInfo record in StoreDB.
 */
using LiteDB;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace NordaRio
{
    public sealed class PosData
    {
        public static PosInfo posInfo
        {
            get
            {
                // Returns the record with the highest Id, or null when none exists.
                return StoreDB.Instance.db.GetCollection<PosInfo>(typeof(PosInfo).Name).FindOne(Query.All(Query.Descending));
            }
            set
            {
                var table = StoreDB.Instance.db.GetCollection<PosInfo>(typeof(PosInfo).Name);
                // Inserts when the Id is not stored; otherwise overwrites the stored record.
                var existing = table.FindById(value.Id);
                if (existing == null)
                {
                    table.Insert(value);
                }
                else
                {
                    table.Update(value);
                }
            }
        }
    }
}
