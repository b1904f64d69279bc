using PersonalFinance.Entity;

namespace PersonalFinanceWindow.ViewModel
{
    /// <summary>
    /// Holds the signed-in user, which the other view models read.
    /// </summary>
    class UserViewModel : ViewModelBase
    {
        // Signed-in user
        public static int loggedUserId;
        public static User loggedUser;
    }
}
