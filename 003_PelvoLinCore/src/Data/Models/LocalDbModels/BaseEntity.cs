/*
 * Base for local SQLite rows, with an Id used as the primary key and an update timestamp.
 */
using System;
using SQLite;

namespace PelvoLin.Core.Data.Models.LocalDbModels
{
    public class BaseEntity
    {
        [PrimaryKey]
        public int Id { get; set; }
        
        public DateTime UpdateAt { get; set; }
    }
}
