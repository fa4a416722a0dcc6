/*
 * Lazy singleton that opens report.db in the current working directory on the first access to
 * Instance. isNew records whether the file was absent before LiteDatabase opened it. The single db
 * instance is shared by all callers.
 */
using LiteDB;
using System;
using System.IO;
using System.Text.Json;


namespace NordaRio
{
    public sealed class ReportDB
    {
        private static readonly Lazy<ReportDB> instanceHolder = new Lazy<ReportDB>(() =>
        {
            return new ReportDB();
        });
        private static readonly string path = Directory.GetCurrentDirectory() + "/report.db";
        public LiteDatabase db;
        public bool isNew;
        private ReportDB()
        {
            isNew = !File.Exists(path);
            db = new LiteDatabase(path);
        }

        public static ReportDB Instance => instanceHolder.Value;
    }
}
