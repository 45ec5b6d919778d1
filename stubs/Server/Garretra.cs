// GARRETRA data service part of the stand-in (see Program.cs), written from GARRETRA.DataService.Client:
// bare JSON under /garretra/dataservice/, header X-GarretraDataService-Version on every reply, 400 problem+json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace Server
{
    public partial class DataService
    {
        const string FlightPattern = "^[A-Z0-9]{2,3} [0-9]{2,5}$";
        JArray _vouchers, _flights, _reservations = new JArray();

        void LoadGarretra()
        {
            _vouchers = (JArray)(_data["vouchers"]?.DeepClone() ?? new JArray());
            _flights = (JArray)(_data["voucherFlights"]?.DeepClone() ?? new JArray());
        }

        JObject Named(string table, int? id) =>
            id == null ? null : new JObject { ["Id"] = id, ["Name"] = (string)SyncRows(table).FirstOrDefault(x => (int?)x["ID"] == id)?["Name"] };

        static void Need(Dictionary<string, string[]> errors, JToken t, string name, string pattern = null)
        {
            var v = t == null || t.Type == JTokenType.Null ? "" : t.ToString();
            if (v == "")
                errors[name] = new[] { $"The {name} field is required." };
            else if (pattern != null && !Regex.IsMatch(v, pattern))
                errors[name] = new[] { $"The field {name} must match the regular expression '{pattern}'." };
        }

        static IResult Problem(string title, Dictionary<string, string[]> errors = null) =>
            Json(new { title, status = 400, traceId = Guid.NewGuid(), errors }, 400, "application/problem+json");

        int Available(JObject room) => (int)room["Available"] - _reservations.Count(x => (Guid)x["RoomTypeId"] == (Guid)room["RoomTypeId"]);

        void MapGarretra(WebApplication app)
        {
            const string api = "/garretra/dataservice/api/";
            app.MapPost(api + "token/auth", async (HttpContext c) =>
            {
                var f = await c.Request.ReadFormAsync();
                string clientId = f["client_id"], secret = f["client_secret"];
                if (!Rows("clients").Any(x => (string)x["Name"] == clientId && (string)x["Secret"] == secret))
                    return Problem("Invalid client");
                var token = Guid.NewGuid().ToString("N");
                lock (this)
                    _tokens[token] = new Session { Client = clientId, UserID = int.TryParse(f["userid"], out var u) && u > 0 ? u : (int?)null, TerminalID = int.TryParse(f["terminalid"], out var t) && t > 0 ? t : (int?)null };
                return Json(new { Token = token, Expires = (DateTime?)null });
            });

            app.MapGet(api + "voucherflight/taxiandhotelvoucher/{departmentId:int}", (int departmentId) =>
            {
                lock (this)
                    return Json(_flights.Where(x => (int?)x.SelectToken("Department.Id") == departmentId).ToList());
            });
            Post(app, api + "voucherflight/taxiandhotelvoucher", (f, c) =>
            {
                var errors = new Dictionary<string, string[]>();
                Need(errors, f["Flight"], "Flight", FlightPattern);
                Need(errors, f["PayingFlight"], "PayingFlight", FlightPattern);
                Need(errors, f["DelayReasonId"], "DelayReasonId");
                Need(errors, f["DepartmentId"], "DepartmentId");
                if (errors.Count > 0)
                    return Problem("One or more validation errors occurred.", errors);
                var s = Sess(c);
                lock (this)
                {
                    var flight = new JObject { ["Id"] = ++_nextID, ["Created"] = DateTime.Now, ["Modified"] = DateTime.Now };
                    foreach (var n in new[] { "Flight", "PayingFlight", "BaggageCarousel", "Food" })
                        flight[n] = f[n];
                    flight["DelayReason"] = Named("transactionoptions", (int?)f["DelayReasonId"]);
                    flight["Department"] = Named("departments", (int?)f["DepartmentId"]);
                    flight["User"] = Named("users", s.UserID);
                    flight["Terminal"] = s.TerminalID == null ? null : new JObject { ["Id"] = s.TerminalID, ["Name"] = "Terminal " + s.TerminalID };
                    _flights.Add(flight);
                    return Json(flight);
                }
            });

            app.MapGet(api + "hotelroom/available/{departmentId:int}", (int departmentId) =>
            {
                lock (this)
                    return Json(Rows("hotelRooms").Where(x => (int)x["DepartmentId"] == departmentId).Select(x => new
                    {
                        RoomTypeId = (Guid)x["RoomTypeId"], RoomTypeName = (string)x["RoomTypeName"], RoomTypeCategory = (int?)x["RoomTypeCategory"],
                        HotelId = (int)x["HotelId"], HotelName = (string)x["HotelName"], Available = Available(x)
                    }).ToList());
            });
            Post(app, api + "hotelroom/reserve", (b, c) =>
            {
                lock (this)
                {
                    var room = Rows("hotelRooms").FirstOrDefault(x => (int)x["HotelId"] == (int)b["HotelId"] && (Guid)x["RoomTypeId"] == (Guid)b["RoomTypeId"]);
                    if (room == null || Available(room) <= 0)
                        return Json(null);
                    var reserved = new JObject
                    {
                        ["Id"] = ++_nextID, ["RoomTypeId"] = room["RoomTypeId"], ["RoomTypeName"] = room["RoomTypeName"], ["HotelId"] = room["HotelId"],
                        ["HotelName"] = room["HotelName"], ["ReservationId"] = Guid.NewGuid(), ["ReservationDate"] = DateTime.Now, ["Confirmed"] = false
                    };
                    _reservations.Add(reserved);
                    return Json(reserved);
                }
            });
            // Confirm keeps the room; release frees an unconfirmed one.
            Post(app, api + "hotelroom/{verb:regex(^(confirm|release)$)}", (b, c) =>
            {
                var verb = (string)c.Request.RouteValues["verb"];
                lock (this)
                {
                    var r = _reservations.FirstOrDefault(x => (Guid)x["ReservationId"] == (Guid)b["ReservationId"]);
                    if (r == null || (bool)r["Confirmed"])
                        return Json(false);
                    if (verb == "confirm")
                        r["Confirmed"] = true;
                    else
                        r.Remove();
                    return Json(true);
                }
            });

            app.MapGet(api + "voucher/taxiandhotelvoucher", (HttpContext c) =>
            {
                var q = c.Request.Query;
                lock (this)
                    return Json(_vouchers.FirstOrDefault(v => v["Participants"].Any(p => Str(p["DateOfFlight"]) == q["date_of_flight"] && (string)p["Carrier"] == q["carrier"]
                        && (string)p["FlightNumber"] == q["flight_number"] && (string)p["CheckinSequenceNumber"] == q["checkin_sequence_number"] && (string)p["FromAirport"] == q["from_airport"])));
            });
            JToken Voucher(string id) => _vouchers.FirstOrDefault(v => (string)v["VoucherId"] == id || (string)v["VoucherIdShort"] == id);
            app.MapGet(api + "voucher/taxiandhotelvoucher/{voucherId}", (string voucherId) =>
            {
                lock (this)
                    return Json(Voucher(voucherId));
            });
            app.MapPost(api + "voucher/taxiandhotelvoucher/{voucherId}/scan", (string voucherId) =>
            {
                lock (this)
                {
                    var v = Voucher(voucherId);
                    if (v == null)
                        return Json(new { Status = 0, Voucher = (object)null });
                    if (v["ScannedDate"]?.Type == JTokenType.Date)
                        return Json(new { Status = 1, Voucher = v });
                    v["ScannedDate"] = DateTime.Now;
                    return Json(new { Status = 2, Voucher = v });
                }
            });
            Post(app, api + "voucher/taxiandhotelvoucher", (f, c) =>
            {
                var errors = new Dictionary<string, string[]>();
                Need(errors, f["PayingFlight"], "PayingFlight", FlightPattern);
                Need(errors, f["DelayReasonId"], "DelayReasonId");
                var participants = (f["Participants"] as JArray ?? new JArray()).Children<JObject>().ToList();
                if (participants.Count == 0)
                    errors["Participants"] = new[] { "At least one participant is required." };
                foreach (var (p, i) in participants.Select((p, i) => (p, i)))
                    foreach (var n in new[] { "PassengerNameRecord", "PassengerName", "DateOfFlight", "Carrier", "FlightNumber", "CheckinSequenceNumber", "FromAirport" })
                        Need(errors, p[n], $"Participants[{i}].{n}");
                lock (this)
                {
                    var room = _reservations.FirstOrDefault(x => (int)x["Id"] == ((int?)f["HotelRoomId"] ?? 0));
                    if (f["HotelRoomId"]?.Type == JTokenType.Integer && room == null)
                        errors["HotelRoomId"] = new[] { "The hotel room is not reserved." };
                    if (errors.Count > 0)
                        return Problem("One or more validation errors occurred.", errors);
                    var id = ++_nextID;
                    var v = new JObject { ["Id"] = id, ["Created"] = DateTime.Now, ["Modified"] = DateTime.Now };
                    foreach (var n in new[] { "PayingFlight", "PhoneNumber", "BaggageCarousel", "Food", "TaxiCheckNumber1", "TaxiCheckNumber2", "HotelRoomExtraBed" })
                        v[n] = f[n];
                    v["DelayReason"] = Named("transactionoptions", (int?)f["DelayReasonId"]);
                    v["VoucherId"] = "SASHT" + id;
                    v["VoucherIdShort"] = id.ToString();
                    v["HotelRoom"] = room?.DeepClone();
                    v["ScannedDate"] = null;
                    v["Participants"] = new JArray(participants.Select(p =>
                    {
                        var x = (JObject)p.DeepClone();
                        x["Id"] = ++_nextID;
                        x["Created"] = DateTime.Now;
                        x["Modified"] = DateTime.Now;
                        return x;
                    }));
                    v["Comments"] = string.IsNullOrEmpty((string)f["Comment"]) ? new JArray()
                        : new JArray(new JObject { ["Id"] = ++_nextID, ["Created"] = DateTime.Now, ["Comment"] = f["Comment"] });
                    _vouchers.Add(v);
                    return Json(v);
                }
            });
        }
    }
}
