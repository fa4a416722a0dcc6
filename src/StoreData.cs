/*
 * Store-level queries over StoreDB: the store info record, tables nested inside table groups, and
 * item name searches. Tables have no collection of their own, because each TableGroup document
 * embeds its list. Adding or changing one table therefore means loading the group, editing its
 * list in memory and writing the whole group back.
 */
using LiteDB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace NordaRio
{
    public sealed class StoreData
    {
        public static StoreInfo storeInfo
        {
            get
            {
                // Returns the store info with the highest Id, which the setter makes the most
                // recently saved one.
                return StoreDB.Instance.db.GetCollection<StoreInfo>(typeof(StoreInfo).Name).FindOne(Query.All(Query.Descending));
            }
            set
            {
                var table = StoreDB.Instance.db.GetCollection<StoreInfo>(typeof(StoreInfo).Name);
                // Each save inserts a new record instead of editing the old one. With two records
                // stored, the new one gets Id 3. On an empty collection the incoming Id is kept as
                // given.
                if (table.Count() > 0)
                {
                    value.Id = table.Count() + 1;
                }
                table.Insert(value);
            }
        }
        public static StoreTable FindTableById(int groupId, int Id)
        {
            // A group id of 0 returns an empty table instead of doing a lookup.
            if(groupId == 0)
            {
                return new StoreTable();
            }
            // Returns null when the group is missing, has no table list, or holds no table with
            // that Id.
            return DataController<TableGroup>.FindById(groupId)?.Tables?.SingleOrDefault(x => x.Id == Id);
        }

        /// <summary>
        /// Inserts when the group Id is not stored; otherwise overwrites. Any exception returns
        /// false.
        /// </summary>
        public static bool InsertOrUpdateTableGroup(TableGroup value)
        {
            bool ret = false;
            try
            {
                var table = StoreDB.Instance.db.GetCollection<TableGroup>(typeof(TableGroup).Name);
                var group = table.FindById(value.Id);
                if (group == null)
                {
                    table.Insert(value);
                }
                else
                {
                    table.Update(value);
                }
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// A negative table Id marks a new table, which is numbered one past the group's current
        /// count. In a group with 3 tables, for example, it becomes Id 4.
        /// </summary>
        public static bool InsertOrUpdateTable(TableGroup group, StoreTable table)
        {
            bool ret = false;
            try
            {
                if(group == null)
                {
                    return false;
                }
                var groups = StoreDB.Instance.db.GetCollection<TableGroup>(typeof(TableGroup).Name);
                var storedGroup = groups.FindById(group.Id);
                // For an unknown group, the passed group with the table appended is inserted as a
                // new document.
                if (storedGroup == null)
                {
                    if(group.Tables == null)
                    {
                        group.Tables = new List<StoreTable>();
                    }
                    if(table.Id < 0)
                    {
                        table.Id = group.Tables.Count + 1;
                    }
                    group.Tables.Add(table);
                    groups.Insert(group);
                }
                else
                {
                    // For a known group, only the stored group's table list is changed and written
                    // back. Other fields on the passed group are not saved here.
                    if(storedGroup.Tables == null)
                    {
                        storedGroup.Tables = new List<StoreTable>();
                    }
                    if(table.Id < 0)
                    {
                        table.Id = storedGroup.Tables.Count + 1;
                        storedGroup.Tables.Add(table);
                    }
                    else
                    {
                        // An existing table is replaced by removing it and appending the new
                        // version, which moves it to the end of the list. A non-negative Id with
                        // no match is simply appended.
                        var remove = storedGroup.Tables.FirstOrDefault(x => x.Id == table.Id);
                        if (remove != null)
                        {
                            storedGroup.Tables.Remove(remove);
                        }
                        storedGroup.Tables.Add(table);
                    }
                   
                    groups.Update(storedGroup);
                }
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }
        public static List<Item> FindItemStartWith(string searchWord)
        {
            var col = StoreDB.Instance.db.GetCollection<Item>(typeof(Item).Name);
            col.EnsureIndex(x => x.Name);
            // Both sides are upper-cased, so the match ignores case. Results are sorted by Name
            // and limited to 10.
            return col.Query()
              .Where(x => x.Name.ToUpper().StartsWith(searchWord.ToUpper()))
              .OrderBy(x => x.Name)
              .Limit(10)
              .ToList();
        }
        /// <summary>
        /// Works like FindItemStartWith, but matches anywhere in the name and lets the caller set
        /// the limit, which defaults to 10.
        /// </summary>
        public static List<Item> FindItemContain(string searchWord, int count = 10)
        {
            var col = StoreDB.Instance.db.GetCollection<Item>(typeof(Item).Name);
            col.EnsureIndex(x => x.Name);
            return col.Query()
              .Where(x => x.Name.ToUpper().Contains(searchWord.ToUpper()))
              .OrderBy(x => x.Name)
              .Limit(count)
              .ToList();
        }
    }
}
