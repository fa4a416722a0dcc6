/*
 * Lazy singleton over store.db in the current working directory. It is opened on the first use of
 * Instance and shared by every DataController, StoreData and PosData call. isNew is true when the
 * file did not exist before opening.
 */
using LiteDB;
using System;
using System.IO;
using System.Linq.Expressions;
using System.Text.Json;
using System.Text.Json.Serialization;


namespace NordaRio
{
    public sealed class StoreDB
    {
        /// <summary>
        /// Lazy uses thread-safe initialization by default, so concurrent first calls still create
        /// only one instance.
        /// </summary>
        private static readonly Lazy<StoreDB> instanceHolder = new Lazy<StoreDB>(() =>
        {
            return new StoreDB();
        });
        private static readonly string path = Directory.GetCurrentDirectory() + "/store.db";
        public LiteDatabase db;
        public bool isNew;
        private StoreDB()
        {
            isNew = !File.Exists(path);
            db = new LiteDatabase(path);
        }

        public static StoreDB Instance => instanceHolder.Value;
    }
}
