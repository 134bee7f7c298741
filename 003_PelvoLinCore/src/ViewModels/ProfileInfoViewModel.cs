/*
 * Shows the current user's full name and email, computed from Identity.Identity on every read;
 * neither property raises change notification, and a null email reads as empty.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;

using PelvoLin.Core.ViewModels.Shared;

namespace PelvoLin.Core.ViewModels
{
	public class ProfileInfoViewModel	: BaseViewModel
	{
		#region properties

		public string FullName
        {
            get => Identity.Identity.Name + " " + Identity.Identity.Surname;
        }

        public string Email
        {
            get => Identity.Identity.Email ?? "";
        }
        #endregion

        public ProfileInfoViewModel()
		{
		}
	}
}
