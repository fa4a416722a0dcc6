/*
 * Empty sealed class with only a parameterless constructor.
 */
using LiteDB;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;


namespace NordaRio
{
    public sealed class ItemData
    {
        public ItemData()
        {
        }

    }
}
