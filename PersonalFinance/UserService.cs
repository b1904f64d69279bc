using System.Collections.Generic;
using System.Linq;
using PersonalFinance.Entity;

namespace PersonalFinance
{
    /// <summary>
    /// Reads and stores the family's users through the shared context.
    /// </summary>
    public class UserService
    {
        private EntityContext ctx;

        public UserService(EntityContext ctx)
        {
            this.ctx = ctx;
        }

        public List<User> GetAllUsers()
        {
            return ctx.Users.ToList();
        }

        public void AddUser(User user)
        {
            ctx.Users.Add(user);
            ctx.SaveChanges();
        }
    }
}
