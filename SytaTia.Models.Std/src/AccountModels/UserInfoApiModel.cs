/*
 * Holds one user's email address as a plain settable property.
 */
using SytaTia.Models.Std.ViewModels;
using System;

namespace SytaTia.Models.Std.AccountModels
{
    public class UserInfoApiModel
    {
        public String Email { get; set; }
    }
}
