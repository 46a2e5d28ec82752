// Stands in for Unity 4's legacy networking (Network, NetworkView, BitStream, MasterServer): one process, this peer only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RPC : Attribute { }

	public enum RPCMode { Server = 0, Others = 1, All = 2, OthersBuffered = 5, AllBuffered = 6 }
	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }
	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }
	public enum NetworkConnectionError { NoError = 0, AlreadyConnectedToAnotherServer = -1, ConnectionFailed = 15, TooManyConnectedPlayers = 18 }
	public enum ConnectionTesterStatus { Error = -2, Undetermined = -1, PublicIPIsConnectable = 2, PublicIPPortBlocked = 3, PublicIPNoServerStarted = 4, LimitedNATPunchthroughPortRestricted = 5, LimitedNATPunchthroughSymmetric = 6, NATpunchthroughFullCone = 7, NATpunchthroughAddressRestrictedCone = 8 }
	public enum MasterServerEvent { RegistrationFailedGameName = 0, RegistrationFailedGameType = 1, RegistrationFailedNoServer = 2, RegistrationSucceeded = 3, HostListReceived = 4 }

	public struct NetworkPlayer
	{
		internal int index;
		internal NetworkPlayer(int index) { this.index = index; }
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return index == 0 ? Network.listenPort : 50000 + index; } }
		public override string ToString() { return index.ToString(); }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).index == index; }
		public override int GetHashCode() { return index; }
		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
	}

	public struct NetworkViewID
	{
		public int id;
		public override string ToString() { return "ViewID " + id; }
	}

	public struct NetworkMessageInfo
	{
		public NetworkPlayer sender;
	}

	public class BitStream
	{
		public List<object> values = new List<object>();
		int read;
		public bool isWriting { get; private set; }
		public bool isReading { get { return !isWriting; } }
		internal BitStream(bool writing) { isWriting = writing; }
		void Pass<T>(ref T v) { if (isWriting) values.Add(v); else if (read < values.Count) v = (T)values[read++]; }
		public void Serialize(ref float v) { Pass(ref v); }
		public void Serialize(ref int v) { Pass(ref v); }
		public void Serialize(ref bool v) { Pass(ref v); }
		public void Serialize(ref Vector3 v) { Pass(ref v); }
		public void Serialize(ref Quaternion v) { Pass(ref v); }
		public override string ToString() { return string.Join(", ", values); }
	}

	public class HostData
	{
		public string gameType, gameName, comment, guid;
		public int connectedPlayers, playerLimit, port;
		public string[] ip = { "127.0.0.1" };
		internal HostData Copy() { return (HostData)MemberwiseClone(); }
	}

	public class NetworkView : Behaviour
	{
		static Dictionary<int, NetworkView> views = new Dictionary<int, NetworkView>();
		static int lastID;
		int id;
		internal int owner;
		public Component observed;
		public BitStream lastState;

		static NetworkView() { Engine.resetting += () => { views.Clear(); lastID = 0; }; }

		public NetworkViewID viewID
		{
			get
			{
				NetworkView v;
				if (id == 0 || !views.TryGetValue(id, out v) || !ReferenceEquals(v, this)) views[id = ++lastID] = this;
				return new NetworkViewID { id = id };
			}
		}

		public bool isMine { get { return owner == Network.player.index; } }

		public static NetworkView Find(NetworkViewID viewID)
		{
			NetworkView v;
			return views.TryGetValue(viewID.id, out v) && v != null ? v : null;
		}

		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (Network.peerType == NetworkPeerType.Disconnected) { Engine.Output("error: RPC " + name + ": can't send RPC function since no connection was started"); return; }
			// The method is only invoked in this process, for All, AllBuffered, or Server when
			// this peer is the server. Unlike Unity, nothing is sent to other peers and nothing is
			// buffered.
			bool here = mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer);
			if (here) Run(name, args);
		}

		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			if (Network.peerType == NetworkPeerType.Disconnected) { Engine.Output("error: RPC " + name + ": can't send RPC function since no connection was started"); return; }
			if (target == Network.player) Run(name, args);
		}

		void Run(string name, object[] args)
		{
			args = args ?? new object[0];
			bool found = false;
			foreach (MonoBehaviour c in gameObject.GetComponents<MonoBehaviour>())
			{
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || !m.IsDefined(typeof(UnityEngine.RPC), true)) continue;
					ParameterInfo[] ps = m.GetParameters();
					bool info = ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(NetworkMessageInfo);
					if (ps.Length != args.Length && !info) continue;
					found = true;
					object[] call = new object[ps.Length];
					for (int i = 0; i < args.Length; i++)
					{
						if (args[i] == null || !ps[i].ParameterType.IsInstanceOfType(args[i]))
						{
							Engine.Output("error: RPC " + name + ": parameter " + i + " is " + (args[i] == null ? "null" : args[i].GetType().Name) + ", expected " + ps[i].ParameterType.Name);
							return;
						}
						call[i] = args[i];
					}
					if (info) call[args.Length] = new NetworkMessageInfo { sender = Network.player };
					Engine.CallMethod(c, name, call);
					break;
				}
			}
			if (!found) Engine.Output("error: RPC " + name + " not found");
		}

		internal void Serialize()
		{
			if (observed == null || !isMine || !(observed is MonoBehaviour)) return;
			BitStream s = new BitStream(true);
			if (Engine.CallMethod(observed, "OnSerializeNetworkView", new object[] { s, new NetworkMessageInfo { sender = Network.player } })) lastState = s;
		}

		internal static void SerializeAll()
		{
			foreach (GameObject go in Engine.SceneObjects().ToList())
				if (go != null && go.activeInHierarchy)
					foreach (NetworkView v in go.GetComponents<NetworkView>())
						if (v.enabled) v.Serialize();
		}
	}

	public static class Network
	{
		static NetworkPeerType type;
		static HostData joined;
		static int serverConnections, tests, frames;
		internal static int listenPort;
		static List<KeyValuePair<int, Action>> next = new List<KeyValuePair<int, Action>>();

		static Network() { Engine.resetting += Clear; Engine.frameEnd += Frame; }

		static void Clear()
		{
			type = NetworkPeerType.Disconnected;
			joined = null;
			serverConnections = tests = frames = listenPort = 0;
			next.Clear();
		}

		internal static void Later(Action a) { next.Add(new KeyValuePair<int, Action>(Time.frameCount, a)); }

		static void Frame()
		{
			List<KeyValuePair<int, Action>> now = next.FindAll(a => a.Key < Time.frameCount);
			next.RemoveAll(a => a.Key < Time.frameCount);
			foreach (KeyValuePair<int, Action> a in now) a.Value();
			// Unlike Unity, state is serialized every third frame rather than at Network.sendRate,
			// and it is only stored in lastState, never sent.
			if (type != NetworkPeerType.Disconnected && type != NetworkPeerType.Connecting && ++frames % 3 == 0) NetworkView.SerializeAll();
		}

		public static NetworkPeerType peerType { get { return type; } }
		public static bool isServer { get { return type == NetworkPeerType.Server; } }
		public static bool isClient { get { return type == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(type == NetworkPeerType.Client ? 1 : 0); } }
		/// <summary>
		/// A client sees only the server and a server sees no clients, whereas Unity lists each
		/// connected peer.
		/// </summary>
		public static NetworkPlayer[] connections { get { return type == NetworkPeerType.Client ? new[] { new NetworkPlayer(0) } : new NetworkPlayer[0]; } }
		public static bool useNat { get; set; }
		public static string natFacilitatorIP { get; set; }
		public static int natFacilitatorPort { get; set; }
		public static string connectionTesterIP { get; set; }
		public static int connectionTesterPort { get; set; }
		internal static int maxConnections { get { return serverConnections; } }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (type != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			type = NetworkPeerType.Server;
			serverConnections = connections;
			Network.listenPort = listenPort;
			Engine.Output("net: server started (" + connections + " connections, port " + listenPort + ")");
			Engine.Broadcast("OnServerInitialized");
			return NetworkConnectionError.NoError;
		}

		public static NetworkConnectionError InitializeServer(int connections, int listenPort)
		{
			return InitializeServer(connections, listenPort, false);
		}

		/// <summary>
		/// The password is ignored. The attempt resolves a frame later against MasterServer.rooms
		/// only and fails for an unknown or full room, instead of reaching a real host as Unity
		/// does.
		/// </summary>
		public static NetworkConnectionError Connect(string GUID, string password)
		{
			if (type != NetworkPeerType.Disconnected) return NetworkConnectionError.AlreadyConnectedToAnotherServer;
			HostData room = MasterServer.rooms.FirstOrDefault(r => r.guid == GUID && r.guid != "self");
			type = NetworkPeerType.Connecting;
			Engine.Output("net: connecting to " + GUID);
			Later(() =>
			{
				if (type != NetworkPeerType.Connecting) return;
				NetworkConnectionError error = room == null || !MasterServer.rooms.Contains(room) ? NetworkConnectionError.ConnectionFailed : room.connectedPlayers >= room.playerLimit ? NetworkConnectionError.TooManyConnectedPlayers : NetworkConnectionError.NoError;
				if (error != NetworkConnectionError.NoError)
				{
					type = NetworkPeerType.Disconnected;
					Engine.Output("net: failed to connect to " + GUID + " (" + error + ")");
					Engine.Broadcast("OnFailedToConnect", error);
					return;
				}
				type = NetworkPeerType.Client;
				joined = room;
				room.connectedPlayers++;
				listenPort = room.port;
				Engine.Output("net: connected to " + GUID + " (" + room.comment + ")");
				Engine.Broadcast("OnConnectedToServer");
			});
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect(int timeout)
		{
			if (type == NetworkPeerType.Disconnected) return;
			type = NetworkPeerType.Disconnected;
			MasterServer.rooms.RemoveAll(r => r.guid == "self");
			if (joined != null) joined.connectedPlayers--;
			joined = null;
			Engine.Output("net: disconnected");
			Engine.Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			Own(prefab as GameObject ?? ((Component)prefab).gameObject, false);
			Object clone = Object.Instantiate(prefab, position, rotation);
			Own(clone as GameObject ?? ((Component)clone).gameObject, true);
			return clone;
		}

		static void Own(GameObject go, bool clone)
		{
			foreach (NetworkView v in go.GetComponents<NetworkView>()) { v.owner = player.index; if (clone) v.viewID.ToString(); }
			foreach (Transform c in go.transform) Own(c.gameObject, clone);
		}

		/// <summary>
		/// These three do nothing or return 0 here, unlike Unity, which destroys the player's
		/// objects, removes buffered RPCs or measures ping.
		/// </summary>
		public static void DestroyPlayerObjects(NetworkPlayer playerID) { }
		public static void RemoveRPCs(NetworkPlayer playerID) { }
		public static int GetAveragePing(NetworkPlayer player) { return 0; }

		static ConnectionTesterStatus Nat()
		{
			ConnectionTesterStatus s;
			return Enum.TryParse(Environment.GetEnvironmentVariable("TANKGAME_NAT"), out s) ? s : ConnectionTesterStatus.PublicIPIsConnectable;
		}

		/// <summary>
		/// The first call gives Undetermined. Later calls read the TANKGAME_NAT environment
		/// variable and fall back to PublicIPIsConnectable, instead of running Unity's real
		/// connection test.
		/// </summary>
		public static ConnectionTesterStatus TestConnection()
		{
			return tests++ == 0 ? ConnectionTesterStatus.Undetermined : Nat();
		}

		public static bool HavePublicAddress() { return Nat().ToString().StartsWith("PublicIP"); }
	}

	public static class MasterServer
	{
		internal static List<HostData> rooms = new List<HostData>();
		static HostData[] received = new HostData[0];
		static int roomNumber;
		public static string ipAddress { get; set; }
		public static int port { get; set; }

		static MasterServer() { Engine.resetting += () => { rooms.Clear(); received = new HostData[0]; roomNumber = 0; }; }

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			if (!Network.isServer) { Engine.Output("error: MasterServer.RegisterHost: this peer is not a server"); return; }
			HostData self = rooms.FirstOrDefault(r => r.guid == "self");
			if (self == null) rooms.Add(self = new HostData { guid = "self", connectedPlayers = 1 });
			self.gameType = gameTypeName;
			self.gameName = gameName;
			self.comment = comment;
			self.playerLimit = Network.maxConnections + 1;
			self.port = Network.listenPort;
			Engine.Output("net: room registered " + gameTypeName + " \"" + comment + "\"");
			// No master server is contacted; success is reported on the next frame.
			Network.Later(() => Engine.Broadcast("OnMasterServerEvent", MasterServerEvent.RegistrationSucceeded));
		}

		/// <summary>
		/// There is no such method in Unity's MasterServer. It adds a local room with guid room1,
		/// room2 and so on, and port 25001 upward.
		/// </summary>
		public static void ListRoom(string gameType, string comment, int connectedPlayers, int playerLimit)
		{
			roomNumber++;
			rooms.Add(new HostData { guid = "room" + roomNumber, gameType = gameType, gameName = "room", comment = comment, connectedPlayers = connectedPlayers, playerLimit = playerLimit, port = 25000 + roomNumber });
		}

		public static void RequestHostList(string gameTypeName)
		{
			Network.Later(() =>
			{
				received = rooms.Where(r => r.gameType == gameTypeName).Select(r => r.Copy()).ToArray();
				Engine.Output("net: host list " + gameTypeName + ": " + received.Length + " room(s)");
				Engine.Broadcast("OnMasterServerEvent", MasterServerEvent.HostListReceived);
			});
		}

		public static HostData[] PollHostList() { return received.Select(r => r.Copy()).ToArray(); }
		public static void ClearHostList() { received = new HostData[0]; }
	}
}
