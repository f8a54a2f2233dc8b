/*
 * HTTP request handlers that each do their whole job inside the constructor. Each one reads a JSON
 * body through RestHandlerBase.ReadJsonBody, calls one method on the AcuManager client and writes
 * a JSON result to the response. A bad or missing body always surfaces as a BadRequest
 * HttpStatusException from ReadJsonBody. After that, some handlers turn failures into a false or
 * sentinel result, and others throw HttpStatusException themselves. The user handlers share
 * Converters for dates and access-level sets, and choose between an advanced-permissions call and
 * a plain call.
 */
using A;
using a;
using App.ServerHost;
using App.Text;
using B;
using log4net;
using Net2Base.Net2Proxy;
using Net2JsonRestServer.Json;
using System;
using System.Data;
using System.Drawing;
using System.Net;
using AccessLevelEntry = App.Admin.IntRange;
using DataRowReader = AcuClient.RowValueReader;
using TimeZoneSlot = CertificateTools.DateWindow;

namespace Net2Web.Handlers
{
    using AcuClient = global::AcuClient.AcuManager;
    #region ACCESS CONTROL UNIT WEB API PAYLOADS

    #region CONTROL DOOR

    /// <summary>
    /// Drives one door, or a list of doors, through AcuManager.ControlDoor, applying the same
    /// relay, function, open time and LED flash settings to each.
    /// </summary>
    public class ControlDoorExHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text255());

        public ControlDoorExHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            // A missing or unreadable body ends here with BadRequest, before any door is touched.
            var reqObj = ReadJsonBody<ControlDoorExReq>(e.Request, StringTable.Text184());
            bool controlDoorsResult;

            try
            {
                // The addresses list takes priority: when it is present, the single address field
                // is ignored, even if the list is empty.
                if (reqObj.addresses != null)
                {
                    // Starts true, so the result turns false only if at least one door fails, and
                    // an empty list reports success without calling ControlDoor. For example,
                    // addresses [3, 5] where 5 fails gives false, yet door 3 was still driven.
                    controlDoorsResult = true;
                    // The loop does not stop at a failure, so every listed door is attempted and
                    // each failing address is logged.
                    foreach (int inAddress in reqObj.addresses)
                    {
                        if (!app.ControlDoor(inAddress, reqObj.relais, reqObj.function, reqObj.doorOpenTime, reqObj.ledFlash))
                        {
                            _log.ErrorFormat(StringTable.Text254(), inAddress);
                            controlDoorsResult = false;
                        }
                    }
                }
                else
                {
                    // Single-door path: the address field is used, and the bool from ControlDoor
                    // becomes the result.
                    controlDoorsResult = app.ControlDoor(reqObj.address, reqObj.relais, reqObj.function, reqObj.doorOpenTime, reqObj.ledFlash);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown part way through the list, reports false;
                // doors handled before it keep whatever state ControlDoor gave them.
                controlDoorsResult = false;
                _log.Error(ex.Message);
            }

            // Writes the bool as a ValueRes and, when it is false, logs the client's last error.
            WriteResult(controlDoorsResult);
        }
    }
    #endregion

    #region DATABASE

    /// <summary>
    /// Looks up one user by id and returns the rows as a QueryDBRes; selectUser picks which data
    /// set is fetched and which action text is logged.
    /// </summary>
    public class QueryDbHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text265());

        public QueryDbHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app, bool selectUser = false)
            : base(e, app)
        {
            // The body must be a bare JSON integer; because the null check in ReadJsonBody never
            // fires for an int, a body of 0 is passed on as id 0.
            var userId = ReadJsonBody<int>(e.Request, selectUser ? StringTable.Text209() : StringTable.Text208());

            // selectUser true fetches the user's cards; false fetches the user record.
            DataSet dataSet = selectUser ? app.GetUserCards(userId) : app.GetUserRecord(userId);

            // When the row check fails nothing is written: the client's last error is logged and
            // the request ends with BadRequest and the fixed Text263 message.
            if (!DataRowReader.HasRows(dataSet, true))
            {
                _log.Error(app.GetLastError);
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.BadRequest, StringTable.Text263());
            }

            // Tables[0] is indexed only after HasRows has returned true.
            _log.DebugFormat(StringTable.Text264(), dataSet.Tables[0].Rows.Count);
            var resp = new QueryDBRes(dataSet);
            var bytes = resp.GetBytes();

            // Writes through RequestEvent, the request stored by the base constructor, which is
            // the same object as e.
            RequestEvent.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// Runs the client's data generator over a filter string and writes the generated text as raw
    /// UTF-8, not wrapped in a ValueRes.
    /// </summary>
    public class ExportHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text268());

        public ExportHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            // The filter must be non-blank, because nullPayload is left false and ReadJsonBody
            // rejects null or whitespace strings with BadRequest.
            var filter = ReadJsonBody<string>(e.Request, StringTable.Text198());

            string queryResult;

            try
            {
                queryResult = app.GetACUDataGenerator().GenerateData(filter);
            }
            catch (Exception ex)
            {
                // Failures default to 500; a StatusCodeException keeps its own code, so the
                // generator decides which status the client sees.
                Net2Base.WebSocket.Net.HttpStatusCode errCode = Net2Base.WebSocket.Net.HttpStatusCode.InternalServerError;
                if (ex is StatusCodeException)
                {
                    errCode = (ex as StatusCodeException).GetCode();
                }

                _log.Error(ex.Message);
                // The exception message is only logged; the client gets the fixed Text263 message
                // with the chosen code.
                throw new HttpStatusException(errCode, StringTable.Text263());
            }

            var bytes = System.Text.Encoding.UTF8.GetBytes(queryResult);
            RequestEvent.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// Lists users, either all of them or those matching a filter, and returns the rows as a
    /// QueryDBRes.
    /// </summary>
    public class GetUsersHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text267());

        public GetUsersHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            // nullPayload true lets an absent, null or whitespace filter through instead of
            // failing with BadRequest.
            var userFilter = ReadJsonBody<string>(e.Request, StringTable.Text210(), true);
            IUsers users = null;
            // A null or empty filter selects all users; a whitespace-only filter is not empty, so
            // it goes to GetUsersByFilter.
            if (string.IsNullOrEmpty(userFilter))
            {
                users = app.GetAllUsers();
            }
            else
            {
                users = app.GetUsersByFilter(userFilter);
            }

            DataSet dataSet = null;

            // A null users result leaves dataSet null for the row check below, so it takes the
            // same error path as a failed lookup.
            if (users != null)
            {
                dataSet = users.UsersDataSource;
            }

            if (!DataRowReader.HasRows(dataSet, true))
            {
                _log.Error(app.GetLastError);
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.BadRequest, StringTable.Text263());
            }

            _log.DebugFormat(StringTable.Text266(), dataSet.Tables[0].Rows.Count);
            var resp = new QueryDBRes(dataSet);
            var bytes = resp.GetBytes();

            RequestEvent.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// Reads an integer id, passes it to AcuManager.DeleteDepartment and writes that call's bool
    /// result.
    /// </summary>
    public class ReadByIdHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text248());

        public ReadByIdHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var id = ReadJsonBody<int>(e.Request, StringTable.Text188());

            WriteResult(app.DeleteDepartment(id));
        }
    }

    /// <summary>
    /// Reads an integer, passes it to PurgeUser and writes the bool result; as with every int body,
    /// 0 passes ReadJsonBody.
    /// </summary>
    public class IntQueryHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text253());

        public IntQueryHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var value = ReadJsonBody<int>(e.Request, StringTable.Text197());

            WriteResult(app.PurgeUser(value));
        }
    }

    /// <summary>
    /// Reads a non-blank string, passes it to AddDepartment and writes the bool result; a blank or
    /// null body is rejected with BadRequest.
    /// </summary>
    public class StringQueryHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text252());

        public StringQueryHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var value = ReadJsonBody<string>(e.Request, StringTable.Text180());

            WriteResult(app.AddDepartment(value));
        }
    }

    #endregion

    #region EVENTS

    /// <summary>
    /// Event item that wraps the raw fields of one ACU event in an ACUEventData and reports itself
    /// as a Custom event.
    /// </summary>
    internal class AcuEventItem : EventItemBase
    {
        private ACUEventData _eventData;

        public ACUEventData GetEventData()
        {
            return _eventData;
        }

        /// <summary>
        /// Only the constructor calls this setter, so the data is fixed once the item is built.
        /// </summary>
        private void SetEventData(ACUEventData eventData)
        {
            _eventData = eventData;
        }

        /// <summary>
        /// Packs all eight event fields into one ACUEventData, in the order received.
        /// </summary>
        public AcuEventItem(DateTime dateTime, int eventCode, short ACUWriteAddress, short ACUReadAddress, int ACU_ID, short ACU_DataLine,
            int lookUpEventRowType, int lookUpReaderType)
        {
            SetEventData(new ACUEventData(dateTime, eventCode, ACUWriteAddress, ACUReadAddress, ACU_ID, ACU_DataLine,
                lookUpEventRowType, lookUpReaderType));
        }

        /// <summary>
        /// The kind is constant, and the description below is a fixed table string, not built from
        /// the event data.
        /// </summary>
        public override EventItemBase.EventKind GetEventType()
        {
            return EventItemBase.EventKind.Custom;
        }

        public override string GetDescription()
        {
            return StringTable.Text269();
        }
    }

    /// <summary>
    /// Event item with no data of its own; it reports Standard and a fixed description.
    /// </summary>
    internal class StandardEventItem : EventItemBase
    {
        public StandardEventItem()
        {

        }

        public override EventItemBase.EventKind GetEventType()
        {
            return EventItemBase.EventKind.Standard;
        }

        public override string GetDescription()
        {
            return StringTable.Text270();
        }
    }
    #endregion

    #region USERS

    /// <summary>
    /// Updates an existing user's record. It calls the advanced-permissions overload, which takes a
    /// built access-levels set, or the plain overload, which takes a single access level id.
    /// </summary>
    public class UpdateUserRecordHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text257());

        public UpdateUserRecordHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs httpRequestEventArgs, AcuClient app)
            : base(httpRequestEventArgs, app)
        {
            // Body parse errors are raised before the try, so they reach the client as BadRequest
            // rather than as a false result.
            var reqObj = ReadJsonBody<UpdateUserRecordReq>(httpRequestEventArgs.Request, StringTable.Text205());
            var updateResult = false;

            try
            {
                // A null or empty picture gives a null image; bad base64 or image data throws, and
                // the catch below turns that into a false result.
                var image = DecodeImage(reqObj.userPicture);
                // removePicture is true only for a picture that is present but blank. For example,
                // null gives image null with removePicture false, while "" gives image null with
                // removePicture true.
                bool removePicture = reqObj.userPicture != null && string.IsNullOrWhiteSpace(reqObj.userPicture);

                // Access levels sent while advanced permissions are off only produce a warning;
                // the else branch then uses accessLevelId and ignores the list.
                if (reqObj.accessLevels != null && !app.AdvancedPermissionsEnabled())
                    _log.Warn(StringTable.Text249());

                if (reqObj.accessLevels != null && app.AdvancedPermissionsEnabled()) //if accesslevel is set we also need to update them and not only the access level id
                {
                    // Ids missing from the client's access level dictionary are skipped without
                    // error, so a list of unknown ids yields an empty set.
                    var accessLevelsSet = Converters.BuildAccessLevelsSet(app, reqObj.accessLevels);
                    // Reader areas come from a new IndividualReaderAreasSet, not from the request.
                    // A null activation date becomes today, a null expiry date becomes the
                    // client's GetFirstDate, and both are raised to GetSecondDate if earlier.
                    updateResult = app.UpdateUserRecord(
                                         reqObj.userId,
                                         accessLevelsSet.AccessLevel,
                                         new IndividualReaderAreasSet().IndividualReaderAreas,
                                         reqObj.departmentId,
                                         reqObj.antiPassbackInd,
                                         reqObj.alarmUserInd,
                                         reqObj.firstName,
                                         reqObj.middleName,
                                         reqObj.surname,
                                         reqObj.telephoneNo,
                                         reqObj.telephoneExtension,
                                         reqObj.pinCode,
                                         null,
                                         Converters.ToDateOrToday(reqObj.activationDate),
                                         reqObj.activeInd,
                                         reqObj.faxNo,
                                         Converters.ToDateOrDefault(reqObj.expiryDate),
                                         reqObj.customFields,
                                         image,
                                         removePicture,
                                         false);
                }
                else
                {
                    // Plain path: access is given by accessLevelId alone, with the same fields,
                    // dates, image and flags as the advanced call.
                    updateResult = app.UpdateUserRecord(
                        reqObj.userId,
                        reqObj.accessLevelId,
                        reqObj.departmentId,
                        reqObj.antiPassbackInd,
                        reqObj.alarmUserInd,
                        reqObj.firstName,
                        reqObj.middleName,
                        reqObj.surname,
                        reqObj.telephoneNo,
                        reqObj.telephoneExtension,
                        reqObj.pinCode,
                        null,
                        Converters.ToDateOrToday(reqObj.activationDate),
                        reqObj.activeInd,
                        reqObj.faxNo,
                        Converters.ToDateOrDefault(reqObj.expiryDate),
                        reqObj.customFields,
                        image,
                        removePicture,
                        false
                    );
                }

            }
            catch (Exception ex)
            {
                // Any exception leaves updateResult false, so the client receives false rather
                // than an HTTP error.
                _log.Error(ex.Message);
            }
            WriteResult(updateResult);
        }
    }

    /// <summary>
    /// Creates a user and writes the call's returned value, or -101 when an exception occurred, as
    /// a ValueRes&lt;int&gt;.
    /// </summary>
    public class AddNewUserHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text251());

        public AddNewUserHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {

            var reqObj = ReadJsonBody<AddNewUserReq>(e.Request, StringTable.Text182());

            // -101 is what gets sent if an exception is thrown before either add call returns; any
            // value those calls return is sent as is.
            int resultUserId = -101;

            try
            {
                // A bad picture throws here and leaves -101; a null or empty picture adds the user
                // with no image.
                Image image = DecodeImage(reqObj.userPicture);

                if (reqObj.accessLevels != null && !app.AdvancedPermissionsEnabled())
                    _log.Warn(StringTable.Text249());

                // With advanced permissions and a list, ids are filtered through
                // BuildAccessLevelsSet and passed to AddAdvancedPermissionsUser with a new
                // reader-areas set; otherwise AddNewUser takes accessLevelId.
                if (reqObj.accessLevels != null && app.AdvancedPermissionsEnabled()) //if accesslevel is set we also need to update them and not only the access level id
                {
                    var accessLevelsSet = Converters.BuildAccessLevelsSet(app, reqObj.accessLevels);
                    resultUserId = app.AddAdvancedPermissionsUser(
                                         accessLevelsSet.AccessLevel,
                                         new IndividualReaderAreasSet().IndividualReaderAreas,
                                         reqObj.departmentId,
                                         reqObj.antiPassbackInd,
                                         reqObj.alarmUserInd,
                                         reqObj.firstName,
                                         reqObj.middleName,
                                         reqObj.surname,
                                         reqObj.telephoneNo,
                                         reqObj.telephoneExtension,
                                         reqObj.pinCode,
                                         null,
                                         Converters.ToDateOrToday(reqObj.activationDate),
                                         reqObj.cardNumber,
                                         reqObj.cardTypeId,
                                         reqObj.active,
                                         reqObj.faxNo,
                                         Converters.ToDateOrDefault(reqObj.expiryDate),
                                         reqObj.customFields,
                                         false,
                                         image);
                }
                else
                {
                    resultUserId = app.AddNewUser(
                        reqObj.accessLevelId,
                        reqObj.departmentId,
                        reqObj.antiPassbackInd,
                        reqObj.alarmUserInd,
                        reqObj.firstName,
                        reqObj.middleName,
                        reqObj.surname,
                        reqObj.telephoneNo,
                        reqObj.telephoneExtension,
                        reqObj.pinCode,
                        null,
                        Converters.ToDateOrToday(reqObj.activationDate),
                        reqObj.cardNumber,
                        reqObj.cardTypeId,
                        reqObj.active,
                        reqObj.faxNo,
                        Converters.ToDateOrDefault(reqObj.expiryDate),
                        reqObj.customFields,
                        image,
                        false
                    );
                }

                // Only the debug line depends on this test; the value is written to the response
                // either way.
                if (resultUserId != -101)
                {
                    _log.DebugFormat(StringTable.Text250(), resultUserId);
                }

            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
            }

            var resp = new ValueRes<int>(resultUserId);
            var strResp = resp.GetBytes();

            // e.Response is the same response that RequestEvent holds in the base class.
            e.Response.OutputStream.Write(strResp, 0, strResp.Length);
        }
    }

    /// <summary>
    /// Writes true when GetUserView returns a view for the id and false when it returns null; there
    /// is no error path beyond body parsing.
    /// </summary>
    public class CheckUserHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text258());

        public CheckUserHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var userId = ReadJsonBody<int>(e.Request, StringTable.Text206());

            Byte[] bytes = new ValueRes<bool>(app.GetUserView(userId, false) != null).GetBytes();
            RequestEvent.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    #endregion

    #region CARDS

    /// <summary>
    /// Updates a card's user, type and lost flag. There is no catch here, so an exception from
    /// UpdateCard propagates out of the constructor instead of becoming false.
    /// </summary>
    public class UpdateCardHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text243());

        public UpdateCardHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var reqObj = ReadJsonBody<UpdateCardReq>(e.Request, StringTable.Text202());
            var updateResult = app.UpdateCard(
                reqObj.cardNo,
                reqObj.userId,
                reqObj.cardTypeId,
                reqObj.lostCard
                );
            WriteResult(updateResult);
        }
    }
    #endregion

    #region ACCESS LEVEL

    /// <summary>
    /// Replaces an access level's name and its list of timezone-to-area entries.
    /// </summary>
    public class UpdateAccessLevelHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text244());

        public UpdateAccessLevelHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var reqObj = ReadJsonBody<UpdateAccessLevelReq>(e.Request, StringTable.Text201());

            AccessLevelEntry[] generateAccessLevel;

            try
            {
                // Each detail becomes an IntRange with Start from timezoneId and End from areaId;
                // for example, timezoneId 2 with areaId 7 gives Start 2 and End 7.
                generateAccessLevel = Converters.ToAccessLevelSets(reqObj.accessLevelDetails);
            }
            catch (Exception ex)
            {
                // A null or unconvertible details array ends with BadRequest and Text212, before
                // the client is called.
                _log.Error(ex.Message);
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.BadRequest, StringTable.Text212());
            }

            var updateResult = app.UpdateAccessLevel(
                reqObj.accessLevelId,
                reqObj.accessLevelName,
                generateAccessLevel);
            WriteResult(updateResult);

        }
    }
    #endregion

    #region TIMEZONES

    /// <summary>
    /// Replaces a timezone's name and its time slots.
    /// </summary>
    public class UpdateTimezoneHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text246());

        public UpdateTimezoneHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var reqObj = ReadJsonBody<UpdateTimezoneReq>(e.Request, StringTable.Text204());

            TimeZoneSlot[] generateTimeSlots;

            try
            {
                // Each slot's day is cast to int as the DateWindow Id, and start and end are
                // copied across; three slots give a three-element array in the same order.
                generateTimeSlots = Converters.ToTimeZones(reqObj.timeSlots);
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
                // A null slot list fails inside ToTimeZones and ends here with BadRequest and
                // Text245, the same message AddTimezoneHandler uses.
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.BadRequest, StringTable.Text245());
            }
            var updateResult = app.UpdateTimezone(
                reqObj.timezoneId,
                reqObj.timezoneName,
                generateTimeSlots);
            WriteResult(updateResult);

        }
    }

    /// <summary>
    /// Creates a timezone from a name and slots converted as for updates, and writes AddTimezone's
    /// bool result, not a new id.
    /// </summary>
    public class AddTimezoneHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text247());

        public AddTimezoneHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var reqObj = ReadJsonBody<AddTimezoneReq>(e.Request, StringTable.Text183());

            TimeZoneSlot[] generateTimeSlots;

            try
            {
                generateTimeSlots = Converters.ToTimeZones(reqObj.timeSlots);
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message);
                throw new HttpStatusException(Net2Base.WebSocket.Net.HttpStatusCode.BadRequest, StringTable.Text245());
            }

            var updateResult = app.AddTimezone(
                reqObj.timezoneName,
                generateTimeSlots);
            WriteResult(updateResult);

        }
    }
    #endregion

    #region DEPARTMENT

    /// <summary>
    /// Renames a department by id and writes the bool result; exceptions are not caught here.
    /// </summary>
    public class UpdateDepartmentHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text256());

        public UpdateDepartmentHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var reqObj = ReadJsonBody<UpdateDepartmentReq>(e.Request, StringTable.Text203());

            var updateResult = app.UpdateDepartment(reqObj.deptId, reqObj.deptName);
            WriteResult(updateResult);
        }
    }
    #endregion

    #region VIRTUAL CABLE

    /// <summary>
    /// Checks an operator's user name and password, and writes the returned string-to-int
    /// dictionary as a KeyValueDictRes.
    /// </summary>
    public class ValidateOperatorHandler : RestHandlerBase
    {
        private static readonly ILog _log = LogManager.GetLogger(StringTable.Text262());

        public ValidateOperatorHandler(Net2Base.WebSocket.Server.HttpRequestEventArgs e, AcuClient app)
            : base(e, app)
        {
            var reqObj = ReadJsonBody<ValidateOperatorReq>(e.Request, StringTable.Text207());

            var result = app.ValidateOperator(reqObj.userName, reqObj.password);
            // Logs the user name together with Text261 when no dictionary came back, or with the
            // entry count formatted by Text260; the password is not logged.
            _log.DebugFormat(StringTable.Text259(), reqObj.userName, result == null ? StringTable.Text261() : string.Format(StringTable.Text260(), result.Count));

            // A null result is not treated as an error and is passed to KeyValueDictRes unchanged.
            Byte[] bytes = new KeyValueDictRes<string, int>(result).GetBytes();
            RequestEvent.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    #endregion

    #endregion
}
