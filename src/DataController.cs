/*
 * Generic static access layer over the StoreDB LiteDB file. Each method opens the collection named
 * after T's type name, so DataController<Item> works on the collection "Item". Reads return
 * materialized objects, and writes go straight to the database with no caching between calls.
 * LiteDB maps a property named Id to the document _id, which is what the id lookups and the upsert
 * key on.
 */
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;


namespace NordaRio
{
    public class DataController<T>
    {
        public static ICollection<T> AllData
        {
            // Loads every document into a list, so the cost grows with the size of the collection.
            get
            {
                return StoreDB.Instance.db.GetCollection<T>(typeof(T).Name).FindAll().ToList();
            }
            set
            {
                var col = StoreDB.Instance.db.GetCollection<T>(typeof(T).Name);
                // The delete-all and the bulk insert run in one transaction. If the insert fails,
                // the collection rolls back to its previous contents instead of being left empty
                // or partial, and the exception is rethrown. Documents are inserted in batches of
                // 5000.
                StoreDB.Instance.db.BeginTrans();
                try
                {
                    col.DeleteAll();
                    col.InsertBulk(value, 5000);
                    StoreDB.Instance.db.Commit();
                }
                catch (Exception)
                {
                    StoreDB.Instance.db.Rollback();
                    throw;
                }
            }
        }
        /// <summary>
        /// Replaces the document with the same Id, or inserts it when none exists. Any exception
        /// yields false instead of propagating.
        /// </summary>
        public static bool InsertOrUpdate(int Id, T value)
        {
            bool ret = false;
            try
            {
                var table = StoreDB.Instance.db.GetCollection<T>(typeof(T).Name);
                table.Upsert(value);
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Returns the first document whose Name field equals the argument exactly, or default(T)
        /// when none matches.
        /// </summary>
        public static T FindByName(string Name)
        {
            return StoreDB.Instance.db.GetCollection<T>(typeof(T).Name).FindOne(Query.EQ("Name", Name));
        }
        public static T FindById(int Id)
        {
            return StoreDB.Instance.db.GetCollection<T>(typeof(T).Name).FindById(Id);
        }
        public static T FindByIndex(int Index)
        {
            return StoreDB.Instance.db.GetCollection<T>(typeof(T).Name).FindOne(Query.EQ("Index", Index));
        }
        /// <summary>
        /// The id is looked up first, so a missing id is a no-op. Exceptions from the lookup or the
        /// delete are not passed on to the caller.
        /// </summary>
        public static void Delete(int id)
        {
            try
            {
                var col = StoreDB.Instance.db.GetCollection<T>(typeof(T).Name);
                var existing = col.FindById(id);
                if (existing != null)
                {
                    col.Delete(id);
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
