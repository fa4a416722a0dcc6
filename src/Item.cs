/*
 * Item catalogue model stored in StoreDB through DataController<Item>, built as an inheritance
 * chain. Category holds identity, the ordering Index, status flags, type and tax. ItemCore adds
 * price, image and description, and Item adds sub items, categories, translated names, stock and
 * printer routing. Nested collections are saved inside the item document, so each item holds its
 * own copies of those objects.
 */
using System;
using System.Collections.Generic;

namespace NordaRio
{
    public class Category
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Barcode { get; set; }
        public int Index { get; set; }
        public ItemStatus Status { get; set; }
        public ItemType Type { get; set; }
        public TaxType Tax { get; set; }
    }
    public class ItemCore : Category
    {
        public double Price { get; set; }
        public string ImageUrl { get; set; }
        public string Description { get; set; }
    }
    public class Item : ItemCore
    {
        public ICollection<ItemCore> SubItems { get; set; }
        public ICollection<Category> Categories { get; set; }
        public ICollection<OtherName> OtherNames { get; set; }
        public double StockQuantity { get; set; }
        /// <summary>
        /// Each entry embeds a full Printer copy, which PosHub refreshes or removes when that
        /// printer changes.
        /// </summary>
        public ICollection<OrderPrinter> Printers { get; set; }
    }

    /// <summary>
    /// Independent flags; nothing here enforces any combination of them.
    /// </summary>
    public class ItemStatus
    {
        public bool HideToCustomer { get; set; }

        public bool Outofstock { get; set; }

        public bool BanItem { get; set; }

        public bool BuffetItem { get; set; }

        public bool RecommendedItem { get; set; }

        public bool ScheduledItem { get; set; }

        public bool Disabled { get; set; }
    }
    public class OtherLanguage
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
    /// <summary>
    /// Per-language name and description for an item.
    /// </summary>
    public class OtherName
    {
        public OtherLanguage Language { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool UseOrderName { get; set; }

        public bool UseCounterName { get; set; }
    }
}
