using System;

namespace App.Admin
{

  public class AppException : Exception
  {

    public AppException(string message)
      : base(message)
    { }


  }

}
