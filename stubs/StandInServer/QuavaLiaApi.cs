// Stand-in for the clinic platform QuavaLia (002) works with: its clinic API (port 18020,
// /ysarang/...) and its clinic-admin API (port 18021, /hospitals/check/...). It keeps the
// platform's state in memory: the clinics signed up (seeded below, as the sign-up site would leave
// them), their accounts and tokens, the patients registered (their fields decrypted with the KMS
// stand-in's key), ordered insurance codes, clinical tests and medical information.
// GET http://127.0.0.1:18020/standin/state shows that state, for checking what the agent sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public static class QuavaLiaPlatform
    {
        public class Hospital { public string Ykiho, Id, Status; public Dictionary<string, bool> Accounts; }
        public class Session { public string HospitalId, UserId, RefreshToken; }
        public class Patient
        {
            public long Id; public string HospitalId, Type, Name, Gender, Birth, Mobile, Rrn;
            public List<JObject> Orders = new List<JObject>(), ClinicalTests = new List<JObject>(), MedicalInformation = new List<JObject>();
        }

        public static readonly object Lock = new object();
        // Clinics signed up on the platform: requisition number, platform id, approval status, accounts (active or not).
        public static readonly List<Hospital> Hospitals = new List<Hospital>
        {
            new Hospital { Ykiho = "11100011", Id = "H0001", Status = "APPROVAL", Accounts = new Dictionary<string, bool> { ["ysr01"] = true, ["ysr02"] = false, ["ysr05"] = true } },
            new Hospital { Ykiho = "11100022", Id = "H0002", Status = "SETUP", Accounts = new Dictionary<string, bool> { ["ysr01"] = true } },
            new Hospital { Ykiho = "11100033", Id = "H0003", Status = "REJECTION", Accounts = new Dictionary<string, bool>() },
        };
        public static readonly Version MinimumAgentVersion = new Version(1, 0, 1, 0);
        // The platform's catalogue of care items billed under national insurance codes.
        public static readonly JArray Insurances = JArray.Parse(@"[
 {""code"":""CARE01"",""insuranceCode"":""AA254"",""title"":""만성질환 관리료"",""startDate"":""2025.01.01"",""endDate"":""2099.12.31""},
 {""code"":""CARE02"",""insuranceCode"":""AH510"",""title"":""교육 상담료"",""startDate"":""2025.01.01"",""endDate"":""2099.12.31""}]");
        public static readonly Dictionary<string, Session> Tokens = new Dictionary<string, Session>();
        public static readonly Dictionary<long, Patient> Patients = new Dictionary<long, Patient>();
        public static long NextPatientId = 1001;

        public static string Decrypt(string base64)
        {
            return string.IsNullOrEmpty(base64) ? "" : Encoding.UTF8.GetString(QuavaLiaKms.Decrypt(Convert.FromBase64String(base64)));
        }

        public static string Encrypt(string plain)
        {
            return string.IsNullOrEmpty(plain) ? "" : Convert.ToBase64String(QuavaLiaKms.Encrypt(Encoding.UTF8.GetBytes(plain)));
        }

        public static void Json(HttpListenerContext ctx, int status, JToken body) => Program.Reply(ctx, status, "application/json", body.ToString());

        public static void Error(HttpListenerContext ctx, int status, string message) => Json(ctx, status, new JObject { ["status"] = status, ["message"] = message });
    }

    public class QuavaLiaApi : IStandIn
    {
        public string Prefix => "http://127.0.0.1:18020/";

        public void Handle(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            var method = ctx.Request.HttpMethod;
            var body = method == "GET" ? "" : Program.Body(ctx);
            Console.WriteLine($"QuavaLiaApi {method} {ctx.Request.Url.PathAndQuery} {body}");
            lock (QuavaLiaPlatform.Lock)
            {
                if (path == "/standin/state") { State(ctx); return; }
                if (path == "/ysarang/login" && method == "POST") { Login(ctx, JObject.Parse(body)); return; }
                if (path == "/ysarang/refresh-token" && method == "POST") { Refresh(ctx, JObject.Parse(body)); return; }

                var auth = ctx.Request.Headers["Authorization"] ?? "";
                if (!auth.StartsWith("Bearer ") || !QuavaLiaPlatform.Tokens.TryGetValue(auth.Substring(7), out var session))
                {
                    QuavaLiaPlatform.Error(ctx, 401, "invalid access token");
                    return;
                }
                var parts = path.Split('/');   // "", "ysarang", ...
                var type = ctx.Request.QueryString["type"];
                if (path == "/ysarang/kms" && method == "GET")
                    QuavaLiaPlatform.Json(ctx, 200, new JObject { ["key"] = "stand-in-key", ["secret"] = "stand-in-secret", ["alias"] = "alias/quavalia", ["region"] = "ap-northeast-2" });
                else if (path == "/ysarang/insurances" && method == "GET")
                    QuavaLiaPlatform.Json(ctx, 200, new JArray(QuavaLiaPlatform.Insurances.Where(i => ValidOn(i, Date(ctx.Request.QueryString["baseDate"])))));
                else if (path == "/ysarang/patients" && method == "POST")
                    Register(ctx, session, type, JObject.Parse(body));
                else if (path == "/ysarang/target-patients" && method == "GET")
                    QuavaLiaPlatform.Json(ctx, 200, new JArray(QuavaLiaPlatform.Patients.Values.Where(p => p.HospitalId == session.HospitalId && string.IsNullOrEmpty(p.Rrn))
                        .Select(p => new JObject { ["id"] = p.Id, ["name"] = QuavaLiaPlatform.Encrypt(p.Name), ["birth"] = QuavaLiaPlatform.Encrypt(p.Birth), ["gender"] = QuavaLiaPlatform.Encrypt(p.Gender), ["mobile"] = QuavaLiaPlatform.Encrypt(p.Mobile) })));
                else if (path == "/ysarang/target-patients" && method == "POST")
                {
                    foreach (var item in JArray.Parse(body))
                        if (QuavaLiaPlatform.Patients.TryGetValue((long)item["id"], out var p) && p.HospitalId == session.HospitalId) p.Rrn = QuavaLiaPlatform.Decrypt((string)item["rrn"]);
                    QuavaLiaPlatform.Json(ctx, 200, new JObject());
                }
                else if (parts.Length >= 4 && parts[2] == "patients" && long.TryParse(parts[3], out var id))
                {
                    if (!QuavaLiaPlatform.Patients.TryGetValue(id, out var patient) || patient.HospitalId != session.HospitalId || (type != null && patient.Type != type))
                    {
                        QuavaLiaPlatform.Error(ctx, 404, "patient not found");
                        return;
                    }
                    Patient(ctx, method, parts.Length > 4 ? parts[4] : "", patient, body);
                }
                else
                    QuavaLiaPlatform.Error(ctx, 404, "no such route");
            }
        }

        static DateTime Date(string text, string format = "yyyyMMdd") => DateTime.ParseExact(text, format, CultureInfo.InvariantCulture);

        static bool ValidOn(JToken item, DateTime day) => Date((string)item["startDate"], "yyyy.MM.dd") <= day && day <= Date((string)item["endDate"], "yyyy.MM.dd");

        static void Login(HttpListenerContext ctx, JObject request)
        {
            var hospital = QuavaLiaPlatform.Hospitals.FirstOrDefault(h => h.Id == (string)request["hospitalId"]);
            var userId = (string)request["userId"] ?? "";
            int status;
            if (hospital == null) status = 7000;
            else if (hospital.Status != "APPROVAL") status = 7001;
            else if (!hospital.Accounts.ContainsKey(userId)) status = 7002;
            else if (!hospital.Accounts[userId]) status = 7003;
            else if (!Version.TryParse((string)request["agentVersion"], out var version) || version < QuavaLiaPlatform.MinimumAgentVersion) status = 7004;
            else status = 200;
            var reply = status == 200 ? Issue(hospital.Id, userId) : new JObject();
            reply["Status"] = status;
            QuavaLiaPlatform.Json(ctx, 200, reply);
        }

        static void Refresh(HttpListenerContext ctx, JObject request)
        {
            var refreshToken = (string)request["refreshToken"];
            var old = QuavaLiaPlatform.Tokens.FirstOrDefault(t => t.Value.RefreshToken == refreshToken && !string.IsNullOrEmpty(refreshToken));
            if (old.Key == null)
            {
                QuavaLiaPlatform.Error(ctx, 401, "invalid refresh token");
                return;
            }
            QuavaLiaPlatform.Tokens.Remove(old.Key);
            var reply = Issue(old.Value.HospitalId, old.Value.UserId);
            reply["Status"] = 200;
            QuavaLiaPlatform.Json(ctx, 200, reply);
        }

        static JObject Issue(string hospitalId, string userId)
        {
            var session = new QuavaLiaPlatform.Session { HospitalId = hospitalId, UserId = userId, RefreshToken = "rt-" + Guid.NewGuid().ToString("N") };
            var accessToken = "at-" + Guid.NewGuid().ToString("N");
            QuavaLiaPlatform.Tokens[accessToken] = session;
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return new JObject { ["accessToken"] = accessToken, ["refreshToken"] = session.RefreshToken, ["iat"] = now - 1, ["exp"] = now + 3600 };
        }

        static void Register(HttpListenerContext ctx, QuavaLiaPlatform.Session session, string type, JObject request)
        {
            if (type != "HIRA" && type != "RALDANOR")
            {
                QuavaLiaPlatform.Error(ctx, 400, "type must be HIRA or RALDANOR");
                return;
            }
            var patient = new QuavaLiaPlatform.Patient
            {
                Id = QuavaLiaPlatform.NextPatientId++, HospitalId = session.HospitalId, Type = type,
                Name = QuavaLiaPlatform.Decrypt((string)request["name"]), Gender = QuavaLiaPlatform.Decrypt((string)request["gender"]),
                Birth = QuavaLiaPlatform.Decrypt((string)request["birth"]), Mobile = QuavaLiaPlatform.Decrypt((string)request["mobile"]),
                Rrn = QuavaLiaPlatform.Decrypt((string)request["rrn"])
            };
            QuavaLiaPlatform.Patients[patient.Id] = patient;
            QuavaLiaPlatform.Json(ctx, 200, new JObject { ["patientId"] = patient.Id.ToString() });
        }

        static void Patient(HttpListenerContext ctx, string method, string sub, QuavaLiaPlatform.Patient patient, string body)
        {
            if (sub == "" && method == "PUT")
            {
                var request = JObject.Parse(body);
                patient.Name = QuavaLiaPlatform.Decrypt((string)request["name"]);
                patient.Mobile = QuavaLiaPlatform.Decrypt((string)request["mobile"]);
                if (request["rrn"] != null) patient.Rrn = QuavaLiaPlatform.Decrypt((string)request["rrn"]);
                QuavaLiaPlatform.Json(ctx, 200, new JObject { ["patientId"] = patient.Id.ToString() });
            }
            else if (sub == "exists" && method == "GET")
                QuavaLiaPlatform.Json(ctx, 200, new JObject { ["exists"] = true });
            else if (sub == "insurances" && method == "POST")
            {
                foreach (JObject item in JObject.Parse(body)["items"] ?? new JArray())
                    if (!patient.Orders.Any(o => JToken.DeepEquals(o, item))) patient.Orders.Add(item);
                QuavaLiaPlatform.Json(ctx, 200, new JObject());
            }
            else if (sub == "insurances" && method == "GET")
            {
                // Claimable on the base date: a catalogue item valid then, ordered on that day and
                // not ordered in the 90 days before it.
                var day = Date(ctx.Request.QueryString["baseDate"]);
                var claims = QuavaLiaPlatform.Insurances.Where(i => ValidOn(i, day)).Where(i =>
                {
                    var dates = patient.Orders.Where(o => (string)o["code"] == (string)i["insuranceCode"]).Select(o => Date((string)o["orderDate"])).ToList();
                    return dates.Contains(day) && !dates.Any(d => d < day && d >= day.AddDays(-90));
                }).Select(i => new JObject { ["code"] = i["insuranceCode"], ["item"] = i["code"] });
                QuavaLiaPlatform.Json(ctx, 200, new JObject { ["claims"] = new JArray(claims) });
            }
            else if (sub == "clinical-test" && method == "POST")
            {
                patient.ClinicalTests.Add(JObject.Parse(body));
                QuavaLiaPlatform.Json(ctx, 200, new JObject());
            }
            else if (sub == "medical-information" && method == "POST")
            {
                patient.MedicalInformation.Add(JObject.Parse(body));
                QuavaLiaPlatform.Json(ctx, 200, new JObject());
            }
            else
                QuavaLiaPlatform.Error(ctx, 404, "no such route");
        }

        static void State(HttpListenerContext ctx)
        {
            QuavaLiaPlatform.Json(ctx, 200, new JObject
            {
                ["sessions"] = new JArray(QuavaLiaPlatform.Tokens.Values.Select(s => new JObject { ["hospitalId"] = s.HospitalId, ["userId"] = s.UserId })),
                ["patients"] = new JArray(QuavaLiaPlatform.Patients.Values.Select(p => new JObject
                {
                    ["id"] = p.Id, ["hospitalId"] = p.HospitalId, ["type"] = p.Type, ["name"] = p.Name, ["gender"] = p.Gender, ["birth"] = p.Birth,
                    ["mobile"] = p.Mobile, ["rrn"] = p.Rrn, ["orders"] = new JArray(p.Orders), ["clinicalTests"] = new JArray(p.ClinicalTests),
                    ["medicalInformation"] = new JArray(p.MedicalInformation)
                }))
            });
        }
    }

    public class QuavaLiaAdminApi : IStandIn
    {
        public string Prefix => "http://127.0.0.1:18021/";

        public void Handle(HttpListenerContext ctx)
        {
            var path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            var body = ctx.Request.HttpMethod == "POST" ? JObject.Parse(Program.Body(ctx)) : new JObject();
            Console.WriteLine($"QuavaLiaAdminApi {ctx.Request.HttpMethod} {path} {body.ToString(Newtonsoft.Json.Formatting.None)}");
            lock (QuavaLiaPlatform.Lock)
            {
                if (path == "/hospitals/check/id" && ctx.Request.HttpMethod == "POST")
                {
                    var hospital = QuavaLiaPlatform.Hospitals.FirstOrDefault(h => h.Ykiho == (string)body["ykihoNo"]);
                    QuavaLiaPlatform.Json(ctx, 200, new JObject { ["hospitalId"] = hospital?.Id ?? "" });
                }
                else if (path == "/hospitals/check/status/ykiho" && ctx.Request.HttpMethod == "POST")
                {
                    var hospital = QuavaLiaPlatform.Hospitals.FirstOrDefault(h => h.Ykiho == (string)body["ykiho"]);
                    if (hospital == null)
                        QuavaLiaPlatform.Error(ctx, 404, "미가입 요양기관");
                    else
                        QuavaLiaPlatform.Json(ctx, 200, new JObject { ["status"] = hospital.Status, ["message"] = "" });
                }
                else
                    QuavaLiaPlatform.Error(ctx, 404, "no such route");
            }
        }
    }
}
