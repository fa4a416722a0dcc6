/*
 * User account model. Each User embeds a UserType, and each type lists named permissions with
 * separate view and edit flags. Payment embeds a User as its cashier.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net.NetworkInformation;


namespace NordaRio
{
    public class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Pass { get; set; }
        public UserType Type { get; set; }
        public string Key { get; set; }
        public DateTime CreatedTime { get; set; }
        public DateTime LastLogintime { get; set; }
    }
    public class UserType
    {
        public int Id { get; set; }
        public string TypeName { get; set; }
        public ICollection<Permition> UserPermitions { get; set; }
    }
    public class Permition
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool HasViewPermit { get; set; }
        public bool HasEditPermit { get; set; }
    }
}
