namespace Net2Base.WebSocket.Net {
  /// <summary>
  /// Contains the values of the HTTP status codes used by the services (RFC 2616).
  /// </summary>
  public enum HttpStatusCode {
    BadRequest = 400,
    Forbidden = 403,
    NotFound = 404,
    InternalServerError = 500
  }
}
