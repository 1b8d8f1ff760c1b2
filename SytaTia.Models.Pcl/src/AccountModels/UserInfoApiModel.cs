/*
 * Carries a user's email address as an account model for the API.
 */
using SytaTia.Models.Pcl.Types;

namespace SytaTia.Models.Pcl.AccountModels
{
    public class UserInfoApiModel
    {
        public string Email { get; set; }
    }
}
