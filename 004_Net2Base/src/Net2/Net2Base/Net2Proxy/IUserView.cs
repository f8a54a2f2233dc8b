/*
 * Read-only profile of one user: names and display name, and department and access level, each as
 * an id and a name. It also holds activation and expiry dates, last area and access time, contact
 * numbers, PIN, picture, a GUID, update time and fourteen custom fields.
 */
using System;
using System.Drawing;

namespace Net2Base.Net2Proxy
{
  public interface IUserView
  {
    string AccessLevel { get; }

    int AccessLevelId { get; }

    DateTime ActivationDate { get; }

    bool Active { get; }

    string Department { get; }

    int DepartmentId { get; }

    string DisplayName { get; }

    string FirstName { get; }

    string MiddleName { get; }

    string Surname { get; }

    int UserId { get; }

    int LastAreaId { get; }

    string LastArea { get; }

    DateTime LastAccessTime { get; }

    bool AntiPassbackUser { get; }

    bool AlarmUser { get; }

    /// <summary>
    /// Picture is a string, while UserImage below is a System.Drawing Image.
    /// </summary>
    string Picture { get; }

    string PIN { get; }

    string Telephone { get; }

    string Extension { get; }

    DateTime ExpiryDate { get; }

    string Fax { get; }

    string Field1_100 { get; }

    string Field2_100 { get; }

    string Field3_50 { get; }

    string Field4_50 { get; }

    string Field5_50 { get; }

    string Field6_50 { get; }

    string Field7_50 { get; }

    string Field8_50 { get; }

    string Field9_50 { get; }

    string Field10_50 { get; }

    string Field11_50 { get; }

    string Field12_50 { get; }

    string Field13_Memo { get; }

    string Field14_50 { get; }

    Image UserImage { get; }

    Guid UserGuid { get; }

    DateTime LastUpdated { get; }

    bool Global { get; }

    string UserName { get; }
  }
}
