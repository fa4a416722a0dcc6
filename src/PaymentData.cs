/*
 * Reads and writes checked-out orders in the ReportDB "Order" collection. InsertPayment inserts a
 * new order. For an Id that is already stored, it first archives the stored copy to "VoidLog" and
 * then replaces it, so every edit leaves a history entry.
 */
using LiteDB;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace NordaRio
{
    public sealed class PaymentData
    {
        public static Order LastPayment
        {
            get
            {
                // Query.All in descending order over the id returns the order with the highest Id,
                // or null when the collection is empty.
                return ReportDB.Instance.db.GetCollection<Order>(typeof(Order).Name).FindOne(Query.All(Query.Descending));
            }
        }
        public static Order FindPaymentById(int Id)
        {
            // The Id index is ensured before every lookup.
            ReportDB.Instance.db.GetCollection<Order>(typeof(Order).Name).EnsureIndex(x => x.Id);
            return ReportDB.Instance.db.GetCollection<Order>(typeof(Order).Name).FindById(Id);
        }
        public static bool InsertPayment(Order value)
        {
            try
            {
                var col = ReportDB.Instance.db.GetCollection<Order>(nameof(Order));
                // An Id of 0 or less skips the lookup and goes straight to insert, where LiteDB
                // assigns a new Id when it is 0.
                if (value != null && value.Id > 0)
                {
                    var remove = col.FindById(value.Id);
                    if (remove != null)
                    {
                        //remove old bill move to void log
                        var voidlog = ReportDB.Instance.db.GetCollection<Order>("VoidLog");
                        remove.IsVoid = true;
                        remove.VoidTime = DateTime.Now;
                        remove.voidNote = "Payment modified";
                        // Resetting the Id to 0 lets LiteDB assign a fresh id in VoidLog, so
                        // several archived copies of the same order do not collide.
                        remove.Id = 0;
                        voidlog.Insert(remove);
                        //update new bill
                        col.Update(value);
                        return true;
                    }
                }
                // Reached for new orders and for positive Ids that are not yet stored. Any
                // exception makes the method return false.
                col.Insert(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
