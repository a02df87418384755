// Stand-in for the game's login and gate servers (not the real server): accounts in memory (a one-tap register makes a new one each time), login with gate info, version check, gate auth against the handed-out session, kick of an older connection, every other message logged and kept for tests; plus a tiny HTTP server for the notice page.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NetWork;

namespace GameServer
{
    /// <summary>A message the server did not handle itself: its id, the connection's account (0 if none) and its bytes.</summary>
    public class Received
    {
        public uint Id { get; }
        public uint Account { get; }
        public byte[] Data { get; }
        public Received(uint id, uint account, byte[] data) { Id = id; Account = account; Data = data; }
    }

    public class Server
    {
        class Conn { public Socket Socket; public bool Gate; public uint Account; public Account Quick; }
        class Account { public uint Id; public string Password; }

        readonly int wantLogin, wantGate, wantHttp;
        readonly string noticeFile;
        readonly uint version;
        readonly object sync = new object();
        readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        readonly Dictionary<uint, uint> sessions = new Dictionary<uint, uint>();     // account id -> session id
        readonly Dictionary<uint, Conn> gateOwners = new Dictionary<uint, Conn>();   // account id -> its gate connection
        readonly List<Conn> conns = new List<Conn>();
        readonly List<Received> received = new List<Received>();
        readonly List<Thread> threads = new List<Thread>();
        readonly Random random = new Random();
        uint nextAccount = 100002;
        TcpListener login, gate, http;
        volatile bool running;

        public int LoginPort { get; private set; }
        public int GatePort { get; private set; }
        public int HttpPort { get; private set; }

        public Server(int loginPort, int gatePort, int httpPort, string noticeFile, uint version)
        {
            wantLogin = loginPort; wantGate = gatePort; wantHttp = httpPort;
            this.noticeFile = noticeFile; this.version = version;
        }

        public void Start()
        {
            login = Listen(wantLogin); gate = Listen(wantGate); http = Listen(wantHttp);
            LoginPort = ((IPEndPoint)login.LocalEndpoint).Port;
            GatePort = ((IPEndPoint)gate.LocalEndpoint).Port;
            HttpPort = ((IPEndPoint)http.LocalEndpoint).Port;
            running = true;
            Spawn(() => AcceptLoop(login, false));
            Spawn(() => AcceptLoop(gate, true));
            Spawn(HttpLoop);
        }

        public void Stop()
        {
            running = false;
            foreach (TcpListener l in new[] { login, gate, http }) try { l?.Stop(); } catch (Exception) { }
            List<Thread> all;
            lock (sync) { foreach (Conn c in conns) Close(c); conns.Clear(); gateOwners.Clear(); all = new List<Thread>(threads); }
            foreach (Thread t in all) if (t != Thread.CurrentThread) t.Join(1000);
        }

        /// <summary>True while the account holds an accepted gate connection.</summary>
        public bool IsOnline(uint account) { lock (sync) return gateOwners.ContainsKey(account); }

        public List<Received> Messages() { lock (sync) return new List<Received>(received); }

        static TcpListener Listen(int port)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            return l;
        }

        void Spawn(ThreadStart body)
        {
            Thread t = new Thread(body) { IsBackground = true };
            lock (sync) { threads.RemoveAll(x => !x.IsAlive); threads.Add(t); }
            t.Start();
        }

        static void Log(string line) { Console.WriteLine(line); }

        void AcceptLoop(TcpListener listener, bool isGate)
        {
            while (running)
            {
                Socket s;
                try { s = listener.AcceptSocket(); } catch (Exception) { return; }
                Conn c = new Conn { Socket = s, Gate = isGate };
                lock (sync) { if (!running) { Close(c); return; } conns.Add(c); }
                Spawn(() => Serve(c));
            }
        }

        void Serve(Conn c)
        {
            try
            {
                byte[] head = new byte[4];
                while (running && ReadExact(c.Socket, head))
                {
                    int len = BinaryPrimitives.ReadInt32LittleEndian(head);
                    if (len < 4 || len > (1 << 20)) break;
                    byte[] data = new byte[len];
                    if (!ReadExact(c.Socket, data)) break;
                    Handle(c, data);
                }
            }
            catch (Exception) { }   // socket closed or reset
            lock (sync)
            {
                conns.Remove(c);
                if (gateOwners.TryGetValue(c.Account, out Conn owner) && owner == c) gateOwners.Remove(c.Account);
            }
            Close(c);
        }

        static bool ReadExact(Socket s, byte[] buf)
        {
            for (int got = 0; got < buf.Length;)
            {
                int n = s.Receive(buf, got, buf.Length - got, SocketFlags.None);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        static bool Parse<T>(byte[] data, out T msg) where T : struct
        {
            object o = StructConvert.ByteToStruct(data, typeof(T));
            msg = o == null ? default(T) : (T)o;
            return o != null;
        }

        void Handle(Conn c, byte[] data)
        {
            uint id = BinaryPrimitives.ReadUInt32LittleEndian(data);
            switch ((CLIENT_CATEGORY)id)
            {
                case CLIENT_CATEGORY.CLIENT2GATE_CHECK_VERSION when Parse(data, out MSG_CLIENT2GATE_CHECK_VERSION v):
                    uint ok = v.m_Version == version ? 1u : 0u;
                    Log($"version {v.m_Version} -> {(ok == 1 ? "ok" : "rejected")}");
                    Send(c, new MSG_GATE2CLIENT_CHECK_VERSION_RESULT { m_id = (uint)CLIENT_CATEGORY.GATE2CLIENT_CHECK_VERSION_RESULT, m_result = ok });
                    return;
                case CLIENT_CATEGORY.CLIENT2LOGIN_REGISGER_REQ when !c.Gate && Parse(data, out MSG_CLIENT2LOGIN_REGISGER_REQ r):
                    Register(c, r);
                    return;
                case CLIENT_CATEGORY.CLIENT2LOGIN_AUTH_SYS when !c.Gate && Parse(data, out MSG_CLIENT2LOGIN_AUTH_SYS a):
                    Login(c, a);
                    return;
                case CLIENT_CATEGORY.CLIENT2GATE_AUTH_SYS when c.Gate && Parse(data, out MSG_CLIENT2GATE_AUTH_SYS g):
                    GateAuth(c, g);
                    return;
            }
            Log($"msg {id} account {c.Account} size {data.Length}");
            lock (sync) received.Add(new Received(id, c.Account, data));
        }

        void Register(Conn c, MSG_CLIENT2LOGIN_REGISGER_REQ r)
        {
            string name = r.AccName ?? "";
            uint result = 1, accId = 0;
            bool quick = r.dwAccountType == 0;    // one-tap: a new account each time, logged in by this connection's next type 0 login
            lock (sync)
            {
                if (quick || !accounts.ContainsKey(name))
                {
                    accId = nextAccount++;
                    Account acc = new Account { Id = accId, Password = r.cPwdSession ?? "" };
                    if (quick) c.Quick = acc; else accounts[name] = acc;
                    result = 0;
                }
            }
            Log(result == 0 ? $"register {name} -> account {accId}" : $"register {name}: name exists");
            Send(c, new MSG_CLIENT2LOGIN_REGISGER_RESULT { m_id = (uint)CLIENT_CATEGORY.CLIENT2LOGIN_REGISGER_RESULT, dwAccountType = r.dwAccountType, dwResult = result });
        }

        void Login(Conn c, MSG_CLIENT2LOGIN_AUTH_SYS a)
        {
            string name = a.dwAccName ?? "";
            Account acc;
            uint session = 0;
            lock (sync)
            {
                if (a.m_iLoginType == 0 && c.Quick != null) acc = c.Quick; else accounts.TryGetValue(name, out acc);
                if (acc != null && acc.Password == (a.cPwdSession ?? ""))
                {
                    session = (uint)random.Next(1, int.MaxValue);
                    sessions[acc.Id] = session;
                }
            }
            if (acc == null || session == 0)
            {
                uint type = acc == null ? 0u : 2u;
                Log(acc == null ? $"login {name}: unknown name" : $"login {name}: wrong password");
                Send(c, new MSG_CLIENT2LOGIN_AUTH_NACK { m_id = (uint)CLIENT_CATEGORY.CLIENT2LOGIN_AUTH_NACK, dwAccountType = type, dwErrorCode = type });
                return;
            }
            Log($"login {name} -> account {acc.Id} session {session}");
            Send(c, new MSG_CLIENT2LOGIN_AUTH_ACK { m_id = (uint)CLIENT_CATEGORY.CLIENT2LOGIN_AUTH_ACK, dwAccID = acc.Id });
            Send(c, new MSG_CLIENT2LOGIN_GATEINFO_ACK
            {
                m_id = (uint)CLIENT_CATEGORY.CLIENT2LOGIN_GATEINFO_ACK, dwAccID = acc.Id, dwSessionID = session,
                dwPort = (uint)GatePort, cIp = "127.0.0.1",
            });
        }

        void GateAuth(Conn c, MSG_CLIENT2GATE_AUTH_SYS g)
        {
            Conn older = null;
            bool ok;
            lock (sync)
            {
                ok = sessions.TryGetValue(g.dwAccID, out uint s) && s == g.dwSessionID;
                if (ok)
                {
                    if (gateOwners.TryGetValue(g.dwAccID, out older) && older == c) older = null;
                    if (c.Account != 0 && c.Account != g.dwAccID && gateOwners.TryGetValue(c.Account, out Conn mine) && mine == c)
                        gateOwners.Remove(c.Account);
                    c.Account = g.dwAccID;
                    gateOwners[g.dwAccID] = c;
                }
            }
            Log($"gate auth account {g.dwAccID} session {g.dwSessionID}: {(ok ? "ok" : "rejected")}");
            if (!ok)
            {
                // No struct of its own in MsgStruct.cs: the client only reads the id.
                Send(c, new MSG_CLIENT2LOGIN_AUTH_NACK { m_id = (uint)CLIENT_CATEGORY.CLIENT2GATE_AUTH_NACK });
                return;
            }
            if (older != null)
            {
                Log($"kick account {g.dwAccID} (older gate connection)");
                // Kick: id and account in the AUTH_ACK layout; the client only reads the id, and releases its socket itself.
                Send(older, new MSG_CLIENT2LOGIN_AUTH_ACK { m_id = (uint)CLIENT_CATEGORY.CLIENT2GATE_KICK_USER_CMD, dwAccID = g.dwAccID });
            }
        }

        static void Send(Conn c, object msg)
        {
            byte[] body = StructConvert.StructToBytes(msg, out int size);
            byte[] frame = new byte[4 + size];
            BinaryPrimitives.WriteInt32LittleEndian(frame, size);
            Buffer.BlockCopy(body, 0, frame, 4, size);
            lock (c) try { c.Socket.Send(frame); } catch (Exception) { }
        }

        static void Close(Conn c)
        {
            lock (c)
            {
                try { c.Socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                c.Socket.Close();
            }
        }

        void HttpLoop()
        {
            while (running)
            {
                Socket s;
                try { s = http.AcceptSocket(); } catch (Exception) { return; }
                using (s) try { AnswerHttp(s); } catch (Exception) { }
            }
        }

        void AnswerHttp(Socket s)
        {
            s.ReceiveTimeout = 5000;
            byte[] buf = new byte[4096];
            StringBuilder req = new StringBuilder();
            while (req.Length < 65536 && !req.ToString().Contains("\r\n\r\n"))
            {
                int n = s.Receive(buf);
                if (n <= 0) break;
                req.Append(Encoding.ASCII.GetString(buf, 0, n));
            }
            string line = req.ToString().Split('\n')[0].Trim();
            string status = "200 OK";
            byte[] body;
            try { body = File.ReadAllBytes(noticeFile); }
            catch (Exception) { status = "404 Not Found"; body = Encoding.UTF8.GetBytes("no notice file " + noticeFile); }
            Log($"http {line} -> {status}");
            string head = $"HTTP/1.1 {status}\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
            s.Send(Encoding.ASCII.GetBytes(head));
            s.Send(body);
            s.Shutdown(SocketShutdown.Send);
        }

        public static void Main(string[] args)
        {
            int loginPort = 7000, gatePort = 7001, httpPort = 7080;
            string notice = "stubs/GameServer/notice.txt";
            uint ver = 1;
            for (int i = 0; i < args.Length; i += 2)
            {
                string v = i + 1 < args.Length ? args[i + 1] : null;
                switch (v == null ? "" : args[i])
                {
                    case "--login": loginPort = int.Parse(v); break;
                    case "--gate": gatePort = int.Parse(v); break;
                    case "--http": httpPort = int.Parse(v); break;
                    case "--notice": notice = v; break;
                    case "--version": ver = uint.Parse(v); break;
                    default:
                        Console.Error.WriteLine("usage: GameServer [--login 7000] [--gate 7001] [--http 7080] [--notice stubs/GameServer/notice.txt] [--version 1]");
                        Environment.Exit(2);
                        return;
                }
            }
            Server server = new Server(loginPort, gatePort, httpPort, notice, ver);
            server.Start();
            Log($"game server stand-in: login {server.LoginPort} gate {server.GatePort} http {server.HttpPort} notice {notice} version {ver}");
            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            server.Stop();
            Log("stopped");
        }
    }
}
