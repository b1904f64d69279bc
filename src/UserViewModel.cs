using PersonalFinance;
using PersonalFinance.Entity;
using System.ComponentModel;
using System.Linq;

namespace PersonalFinanceWindow.ViewModel
{
    /// <summary>
    /// Backs the users screen and holds the signed-in user, which the other view models read.
    /// </summary>
    class UserViewModel : ViewModelBase
    {
        // Signed-in user
        public static int loggedUserId;
        public static User loggedUser;

        // Declare
        UserService usrsrv;

        private BindingList<User> users;
        private User selected;

        // Properties
        public BindingList<User> Users
        {
            get { return users; }
            set { Set(ref users, value); }
        }

        public User Selected
        {
            get { return selected; }
            set { Set(ref selected, value); }
        }

        // Commands
        public RelayCommand AddUser { get; set; }


        // Default constructor
        public UserViewModel()
        {
            AddUser = new RelayCommand(AddUserAction);
            usrsrv = new UserService(ctx);
            Users = new BindingList<User>(usrsrv.GetAllUsers());
        }

        // Create new user with default name
        public void AddUserAction()
        {
            // The next id is the highest user id plus one, 1 when there is none
            User u = new User
            {
                UserId = usrsrv.GetAllUsers().Select(i => i.UserId).DefaultIfEmpty().Max() + 1,
                Name = "NEW USER"
            };
            Users.Add(u);
            usrsrv.AddUser(u);
            Selected = u;
        }

        // Method for log in of selected user
        public void LogInAction()
        {
            loggedUser = Selected;
            loggedUserId = Selected.UserId;
        }
    }
}
