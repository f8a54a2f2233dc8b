/*
 * Users exposed as a typed data set and as an int-keyed dictionary of user views.
 */
using System.Collections.Generic;

namespace Net2Base.Net2Proxy
{
  public interface IUsers
  {
    UsersSet UsersDataSource { get; }

    Dictionary<int, IUserView> UsersList();
  }
}
