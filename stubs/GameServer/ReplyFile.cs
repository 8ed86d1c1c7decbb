// 回复文件: 测试者给替身服务器的输入(它自己没有数据). 纯文本, 一行一条, # 开头为注释:
//
//   on   请求主号 请求子号 [请求结构体 [字段=值 ...]] -> 回复主号 回复子号 [数据]
//                                                          收到这个请求时发出这条回复(同一请求可列多行, 按顺序发);
//                                                          写了请求结构体时, 回复的值可写 $路径, 取请求里那个字段的值;
//                                                          结构体后写了 字段=值 时, 只答这些字段是这些值的请求(如所问的队员);
//                                                          条件也可写 字段<值 / 字段>=值 (数), 字段可写 @名 (下面 字段@名 记下的值, 没有时为 0),
//                                                          值可写 $路径(*数): 如钻石不够 @diamond<200、已领过 @claimed=1; 条件在这行轮到时测(上面的行已发出);
//                                                          回复前写 *次数 时这条回复发这么多次(每次另算 += / @名, 如第 1..N 次的 iCurrentTime@raid+=1):
//                                                          *3, 或 *$路径(*数) 取请求的字段(所问的扫荡次数 *$iRaidsCount);
//                                                          (*次数 后)再写 +秒 时过这么多秒才发, 第 k 次在 k 倍秒后(每关扫荡 60 秒: *$iRaidsCount +60),
//                                                          @名 的条件在发时测(请求的字段在收到时); 这行再答一个请求时它上次还没发的不再发
//   push 主号 子号 [数据]                                  进入游戏(NETMSG_GAME_FULL / NETSUB_C2S_ENTER_GAME)后按顺序发出
//                                                          ($路径 取进入游戏的请求 CMD_G_EnterGame, 如 dwUserID=$dwUserID)
//
// 消息号: 数字, CMD_GAME 的名字(MAIN_G_SEEK), 或游戏程序集里任一枚举/常量 类型.成员(NETMSG_MAINID.NETMSG_PLATFORM_MAINID).
// 数据: 省略 = 空; 否则是一段或几段(用 ; 隔开, 依次相连, 可用来发结构体数组):
//   结构体类型名 字段=值 ...   类型取自游戏程序集(CMD_G_PlayerData ...); 未写的字段为 0/空;
//                              字段可写路径: GameServer.wPort=1, arr[2]=5, list[0].iID=3;
//                              值: 数字, 枚举名, 字符串(有空格时用双引号); byte[] 字段写字符串时按 UTF-8 存入;
//                              $路径 = 所答请求的字段(如 iBuildingID=$iID, cNotice=$cText);
//                              字段+=$路径 / 字段-=$路径 = 这行上次发出的值(首次为写的值)加/减请求的字段(如捐献后的总数); += / -= 也可写数字;
//                              字段@名=值 / 字段@名+=值 / 字段@名-=值 = 同上, 但从"名"下记的值(全文件共用, 没有时为 0)算起, 发出的值记在"名"下;
//                              字段@名 = 取"名"下记的值(还没有时照写的); 不写字段(@名-=1)只改"名"下的值
//                              (如领主的钻石: 进入时 iDiamond@diamond=500, 创建战队 iDiamond@diamond-=200, 捐献 iDiamond@diamond);
//                              $路径*数 = 请求的字段乘以这个数(每个喂食的道具 20 经验: iExp+=$iNum*20)
//   hex:0A0B0C                 原样的字节
//   text:文字                  UTF-8 文字(不带结尾 0)
// 例:
//   on MAIN_G_SEEK SUB_G_SEEK_PLAYER_GET -> MAIN_G_SEEK SUB_G_SEEK_PLAYER_RETURN CMD_G_SeekPlayerReturn dwUserID=5 cNickName="小 明"
//   on MAIN_G_SEEK SUB_G_SEEK_PLAYER_GET CMD_G_SeekPlayerGet -> MAIN_G_SEEK SUB_G_SEEK_PLAYER_RETURN CMD_G_SeekPlayerReturn cNickName=$cNickName
//   push MAIN_G_ENTER_ENV SUB_G_ENTER_SUC
//   push MAIN_G_ENTER_ENV SUB_G_ITEM_INFO CMD_G_ItemData iID=1 iCount=2 ; CMD_G_ItemData iID=2 iCount=1
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// Load tokenizes each line, storing on lines as Messages under a key built from main and sub ID
/// and push lines in Pushes, bound to CMD_G_EnterGame. Each Message holds one byte-building
/// function per data segment; ParsePart sets plain fields once and defers $, +=, -= and @ fields to
/// send time, when they are read from the request and from the Named table that every Message of
/// this file shares. Answer sends undelayed matching replies at once and queues delayed ones as Due
/// entries, which SendDue releases and rechecks once their time has passed. Fields are reached by
/// reflection through dotted and indexed paths.
/// </summary>
public class ReplyFile
{
	/// 一条要发出的消息
	public class Message
	{
		public uint main;
		public uint sub;
		public List<Func<object, byte[]>> parts = new List<Func<object, byte[]>>();
		public Type request;         // on 行写的请求结构体, 回复的 $路径 从它取值
		public List<string> match = new List<string>();    // on 行请求结构体后的 字段=值: 只答这样的请求
		public Dictionary<string, string> named;            // 条件里的 @名: 文件的 字段@名 记下的值
		public string repeat;                               // on 行 -> 后的 *次数(没写时发一次)
		public int delay;                                   // on 行 -> 后的 +秒(没写时马上发)

		/// 这条回复发几次
		public long Times(byte[] request)
		{
			if (repeat == null)
				return 1;
			if (!repeat.StartsWith("$"))
				return long.Parse(repeat);
			return Convert.ToInt64(Term(Converter.Bytes2Struct(request, 0, this.request), repeat.Substring(1)));
		}

		/// kept 为 false 时只测请求的字段(不测 @名)
		public bool Matches(byte[] request, bool kept = true)
		{
			object req = match.Count == 0 ? null : Converter.Bytes2Struct(request, 0, this.request);
			foreach (string m in match)
			{
				if (!kept && m.StartsWith("@"))
					continue;
				int op = m.IndexOfAny(new char[] { '<', '>', '=' });
				string left = m.Substring(0, op), right = m.Substring(m[op] == '>' ? op + 2 : op + 1), value;
				if (!left.StartsWith("@"))
					value = Text(GetField(req, left));
				else if (!named.TryGetValue(left.Substring(1), out value))
					value = "0";
				if (right.StartsWith("$"))
					right = Text(Term(req, right.Substring(1)));
				// For '=' the two texts must be equal; otherwise both sides are parsed as longs:
				// with 150 stored under diamond, @diamond<200 passes because 150<200 agrees with
				// '<', while @diamond>=200 fails; for '>=' the right side begins after both
				// operator characters.
				if (m[op] == '=' ? value != right : (long.Parse(value) < long.Parse(right)) != (m[op] == '<'))
					return false;
			}
			return true;
		}

		/// request: 所答请求的数据(没有时为 null)
		public byte[] Build(byte[] request = null)
		{
			object req = this.request == null ? null : Converter.Bytes2Struct(request, 0, this.request);
			MemoryStream ms = new MemoryStream();
			foreach (Func<object, byte[]> part in parts)
			{
				byte[] bytes = part(req);
				ms.Write(bytes, 0, bytes.Length);
			}
			return ms.ToArray();
		}
	}

	private Dictionary<long, List<Message>> m_replies = new Dictionary<long, List<Message>>();
	public List<Message> Pushes = new List<Message>();
	public int Count = 0;

	Dictionary<string, string> Named = new Dictionary<string, string>();	// 字段@名 记下的值

	static Assembly GameAssembly { get { return typeof(CCSocket).Assembly; } }

	public void Load(string path)
	{
		string[] lines = File.ReadAllLines(path);
		for (int i = 0; i < lines.Length; ++i)
		{
			string line = lines[i].Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			try
			{
				List<string> tokens = Tokenize(line);
				if (tokens[0] == "on")
				{
					int arrow = tokens.IndexOf("->");
					if (arrow < 3)
						throw new FormatException("expected: on MAIN SUB [RequestStruct [field=value ...]] -> MAIN SUB [data]");
					long key = Key(ParseId(tokens[1]), ParseId(tokens[2]));
					List<Message> list;
					if (!m_replies.TryGetValue(key, out list))
						m_replies[key] = list = new List<Message>();
					int at = arrow + 1;
					string repeat = tokens[at].StartsWith("*") ? tokens[at++].Substring(1) : null;
					int delay = tokens[at].StartsWith("+") ? int.Parse(tokens[at++].Substring(1)) : 0;
					Message mes = ParseMessage(tokens, at);
					mes.repeat = repeat;
					mes.delay = delay;
					if (arrow >= 4)
						mes.request = StructType(tokens[3]);
					mes.match.AddRange(tokens.GetRange(4, Math.Max(arrow - 4, 0)));
					list.Add(mes);
				}
				else if (tokens[0] == "push")
				{
					Message mes = ParseMessage(tokens, 1);
					mes.request = typeof(CMD_G_EnterGame);
					Pushes.Add(mes);
				}
				else
					throw new FormatException("line must start with 'on' or 'push'");
				++Count;
			}
			catch (Exception e)
			{
				throw new FormatException(path + ":" + (i + 1) + ": " + e.Message, e);
			}
		}
	}

	public List<Message> RepliesFor(uint main, uint sub)
	{
		List<Message> list;
		if (m_replies.TryGetValue(Key(main, sub), out list))
			return list;
		return new List<Message>();
	}

	/// 进入游戏: push 行依次发出, $路径 取进入游戏的请求 CMD_G_EnterGame (替身服务器和测试都用它; 记下的值从这里算起)
	public void Enter(byte[] request, Action<uint, uint, byte[]> send)
	{
		foreach (Message push in Pushes)
			send(push.main, push.sub, push.Build(request));
	}

	/// 写了 +秒 的回复: 到时(at)才测条件、发出
	class Due
	{
		public DateTime at;
		public Message reply;
		public byte[] request;
		public Action<uint, uint, byte[]> send;
	}
	List<Due> m_due = new List<Due>();

	/// 照这个文件答一个请求(替身服务器和测试都用它): 列给这个请求、条件相符的各行依次发出(写了 *次数 的发几次, 写了 +秒 的到时由 SendDue 发)
	public void Answer(uint main, uint sub, byte[] request, Action<uint, uint, byte[]> send)
	{
		foreach (Message reply in RepliesFor(main, sub))
			if (reply.delay > 0)
			{
				if (!reply.Matches(request, false))
					continue;
				m_due.RemoveAll(d => d.reply == reply);
				// With +60 and *3 the copies are queued at now plus 60, 120 and 180 seconds; each
				// keeps this request's bytes for its $ values, while the @ conditions skipped by
				// Matches(request, false) above are tested by SendDue at send time.
				for (long n = 1, times = reply.Times(request); n <= times; ++n)
					m_due.Add(new Due { at = DateTime.Now.AddSeconds(n * reply.delay), reply = reply, request = request, send = send });
			}
			else if (reply.Matches(request))
				for (long n = reply.Times(request); n > 0; --n)
					send(reply.main, reply.sub, reply.Build(request));
	}

	/// 发出到了 now 的 +秒 回复(替身服务器每轮调用; 测试给 DateTime.MaxValue 即全部发出)
	public void SendDue(DateTime now)
	{
		foreach (Due due in m_due.ToArray())
			if (due.at <= now && m_due.Remove(due) && due.reply.Matches(due.request))
				due.send(due.reply.main, due.reply.sub, due.reply.Build(due.request));
	}

	static long Key(uint main, uint sub)
	{
		// Main goes in the high 32 bits and sub in the low 32, so main 1 and sub 2 give
		// 0x100000002 and no two ID pairs share a key.
		return ((long)main << 32) | sub;
	}

	/// MAIN SUB [数据], 从 tokens[start] 起
	public Message ParseMessage(List<string> tokens, int start)
	{
		if (tokens.Count < start + 2)
			throw new FormatException("missing message ids");
		Message mes = new Message();
		mes.named = Named;
		mes.main = ParseId(tokens[start]);
		mes.sub = ParseId(tokens[start + 1]);
		List<string> segment = new List<string>();
		for (int i = start + 2; i <= tokens.Count; ++i)
		{
			if (i == tokens.Count || tokens[i] == ";")
			{
				if (segment.Count > 0)
					mes.parts.Add(ParsePart(segment));
				segment = new List<string>();
			}
			else
				segment.Add(tokens[i]);
		}
		return mes;
	}

	Func<object, byte[]> ParsePart(List<string> segment)
	{
		string first = segment[0];
		if (first.StartsWith("hex:"))
		{
			byte[] bytes = Convert.FromHexString(first.Substring(4));
			return req => bytes;
		}
		if (first.StartsWith("text:"))
		{
			byte[] bytes = Encoding.UTF8.GetBytes(string.Join(" ", segment).Substring(5));
			return req => bytes;
		}
		Type type = StructType(first);
		object box = Activator.CreateInstance(type);
		FillArrays(box);
		List<KeyValuePair<string, string>> later = new List<KeyValuePair<string, string>>();	// 发出时才定的: $路径, +=/-=, @名
		for (int i = 1; i < segment.Count; ++i)
		{
			int eq = segment[i].IndexOf('=');
			string path = eq < 0 ? segment[i] : segment[i].Substring(0, eq), value = eq < 0 ? null : segment[i].Substring(eq + 1);
			if (path.Length == 0 || (eq < 0 && path.IndexOf('@') < 0))
				throw new FormatException("expected field=value: " + segment[i]);
			if (value == null || value.StartsWith("$") || path.IndexOfAny(new char[] { '@', '+', '-' }) >= 0)
				later.Add(new KeyValuePair<string, string>(path, value));
			else
				SetField(ref box, path, value);
		}
		byte[] data = Converter.Struct2Bytes<object>(box);
		if (later.Count == 0)
			return req => data;
		return req =>
		{
			object reply = Converter.Bytes2Struct(data, 0, type);
			foreach (KeyValuePair<string, string> pair in later)
			{
				string field = pair.Key.TrimEnd('+', '-'), name = null, value = pair.Value, last;
				int sign = pair.Key.EndsWith("+") ? 1 : pair.Key.EndsWith("-") ? -1 : 0;
				int at = field.IndexOf('@');
				if (at >= 0)
				{
					name = field.Substring(at + 1);
					field = field.Substring(0, at);
				}
				if (value != null && value.StartsWith("$"))
				{
					if (req == null)
						throw new FormatException("$ values need the request's struct on the 'on' line");
					value = Text(Term(req, value.Substring(1)));
				}
				if (sign != 0)
				{
					long from = name == null ? Convert.ToInt64(GetField(reply, field)) : Named.TryGetValue(name, out last) ? long.Parse(last) : 0;
					value = Text(from + sign * long.Parse(value));
				}
				else if (value == null && !Named.TryGetValue(name, out value))
					continue;
				if (field.Length > 0)
					SetField(ref reply, field, value);
				if (name != null)
					Named[name] = value;
			}
			data = Converter.Struct2Bytes<object>(reply);	// 这行记住发出的数据, 字段+=/-= 下次在它上面累计
			return data;
		};
	}

	/// $路径*数: 请求的字段乘以这个数
	static object Term(object req, string expr)
	{
		int star = expr.IndexOf('*');
		if (star < 0)
			return GetField(req, expr);
		return Convert.ToInt64(GetField(req, expr.Substring(0, star))) * long.Parse(expr.Substring(star + 1), CultureInfo.InvariantCulture);
	}

	static Type StructType(string name)
	{
		Type type = GameAssembly.GetType(name);
		if (type == null || !type.IsValueType)
			throw new FormatException("no struct type '" + name + "' in the game's assembly");
		return type;
	}

	/// 请求字段的值写成回复文件里的文字: byte[] 按 UTF-8 到第一个 0
	static string Text(object value)
	{
		byte[] bytes = value as byte[];
		if (bytes != null)
			return Converter.RealTrim(bytes);
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	/// 消息号: 数字, CMD_GAME 的名字, 或 类型.成员
	public static uint ParseId(string token)
	{
		uint value;
		if (uint.TryParse(token, out value))
			return value;
		string typeName = "CMD_GAME";
		string member = token;
		int dot = token.LastIndexOf('.');
		if (dot > 0)
		{
			typeName = token.Substring(0, dot);
			member = token.Substring(dot + 1);
		}
		Type type = GameAssembly.GetType(typeName);
		if (type == null)
			throw new FormatException("no type '" + typeName + "' for id " + token);
		if (type.IsEnum)
			return Convert.ToUInt32(Enum.Parse(type, member));
		FieldInfo field = type.GetField(member, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
		if (field == null)
			throw new FormatException("no member '" + token + "'");
		return Convert.ToUInt32(field.GetValue(null));
	}

	/// 拆成词: 空白分隔, 双引号内可有空白, ; 单独成词
	public static List<string> Tokenize(string line)
	{
		List<string> tokens = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool bQuote = false, bHas = false;
		foreach (char c in line)
		{
			if (c == '"')
			{
				bQuote = !bQuote;
				bHas = true;
			}
			else if (!bQuote && (char.IsWhiteSpace(c) || c == ';'))
			{
				if (bHas)
					tokens.Add(sb.ToString());
				sb.Clear();
				bHas = false;
				if (c == ';')
					tokens.Add(";");
			}
			else
			{
				sb.Append(c);
				bHas = true;
			}
		}
		if (bHas)
			tokens.Add(sb.ToString());
		return tokens;
	}

	/// 读字段(可写路径, a.b / a[2])
	public static object GetField(object box, string path)
	{
		foreach (string part in path.Split('.'))
		{
			int br = part.IndexOf('[');
			string name = br > 0 ? part.Substring(0, br) : part;
			FieldInfo field = box.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field == null)
				throw new FormatException("no field '" + name + "' in " + box.GetType().Name);
			box = GetValue(box, field);
			if (br > 0)
				box = ((Array)box).GetValue(int.Parse(part.Substring(br + 1, part.IndexOf(']') - br - 1)));
		}
		return box;
	}

	// 8 字节的字段(long, ulong, double)在 Pack=4 的结构体里可能只对齐到 4: arm64 上反射读写它会总线错误,
	// 所以这些字段经由 Marshal 编排的字节读写
	static bool Wide(FieldInfo field)
	{
		Type type = field.FieldType.IsEnum ? Enum.GetUnderlyingType(field.FieldType) : field.FieldType;
		return type == typeof(long) || type == typeof(ulong) || type == typeof(double);
	}

	static object GetValue(object box, FieldInfo field)
	{
		if (!Wide(field))
			return field.GetValue(box);
		byte[] data = Converter.Struct2Bytes<object>(box);
		long bits = BitConverter.ToInt64(data, (int)Marshal.OffsetOf(box.GetType(), field.Name));
		Type type = field.FieldType;
		if (type == typeof(double))
			return BitConverter.Int64BitsToDouble(bits);
		if (type.IsEnum)
			return Enum.ToObject(type, bits);
		return type == typeof(ulong) ? (object)(ulong)bits : bits;
	}

	static void SetValue(ref object box, FieldInfo field, object value)
	{
		if (!Wide(field))
		{
			field.SetValue(box, value);
			return;
		}
		long bits = value is double d ? BitConverter.DoubleToInt64Bits(d) : value is ulong u ? unchecked((long)u) : Convert.ToInt64(value);
		byte[] data = Converter.Struct2Bytes<object>(box);
		BitConverter.TryWriteBytes(new Span<byte>(data, (int)Marshal.OffsetOf(box.GetType(), field.Name), 8), bits);
		box = Converter.Bytes2Struct(data, 0, box.GetType());
	}

	/// 设字段: 路径里的 a.b / a[2] 逐层进入, 值按字段类型转换
	public static void SetField(ref object box, string path, string value)
	{
		int dot = path.IndexOf('.');
		string head = dot < 0 ? path : path.Substring(0, dot);
		string rest = dot < 0 ? null : path.Substring(dot + 1);
		int index = -1;
		int br = head.IndexOf('[');
		if (br > 0)
		{
			index = int.Parse(head.Substring(br + 1, head.IndexOf(']') - br - 1));
			head = head.Substring(0, br);
		}
		FieldInfo field = box.GetType().GetField(head, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (field == null)
			throw new FormatException("no field '" + head + "' in " + box.GetType().Name);

		if (index >= 0)
		{
			Array array = (Array)field.GetValue(box);
			if (array == null || array.Length <= index)
				throw new FormatException(head + "[" + index + "] out of range");
			Type elem = field.FieldType.GetElementType();
			object item = array.GetValue(index);
			if (rest != null)
				SetField(ref item, rest, value);
			else
				item = ConvertValue(elem, value, null);
			array.SetValue(item, index);
			return;
		}
		if (rest != null)
		{
			object inner = field.GetValue(box);
			SetField(ref inner, rest, value);
			field.SetValue(box, inner);
			return;
		}
		SetValue(ref box, field, ConvertValue(field.FieldType, value, field));
	}

	static object ConvertValue(Type type, string value, FieldInfo field)
	{
		if (type == typeof(string))
			return value;
		if (type == typeof(byte[]))
		{
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			int size = SizeConst(field);
			if (size > 0)
				Array.Resize(ref bytes, size);
			return bytes;
		}
		if (type.IsEnum)
		{
			long n;
			if (long.TryParse(value, out n))
				return Enum.ToObject(type, n);
			return Enum.Parse(type, value);
		}
		if (type == typeof(bool))
			return value == "1" || value.ToLower() == "true";
		if (type == typeof(char))
			return value.Length > 0 ? value[0] : '\0';
		return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	static int SizeConst(FieldInfo field)
	{
		if (field == null)
			return 0;
		MarshalAsAttribute attr = field.GetCustomAttribute<MarshalAsAttribute>();
		return attr == null ? 0 : attr.SizeConst;
	}

	/// 把定长数组字段(ByValArray)按 SizeConst 建好, 嵌套的结构体也是; 空字符串字段设为 ""
	public static void FillArrays(object box)
	{
		foreach (FieldInfo field in box.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			Type type = field.FieldType;
			if (type.IsArray)
			{
				Array array = (Array)field.GetValue(box);
				int size = SizeConst(field);
				if (array == null && size > 0)
				{
					array = Array.CreateInstance(type.GetElementType(), size);
					Type elem = type.GetElementType();
					if (elem.IsValueType && !elem.IsPrimitive && !elem.IsEnum)
					{
						for (int i = 0; i < size; ++i)
						{
							object item = Activator.CreateInstance(elem);
							FillArrays(item);
							array.SetValue(item, i);
						}
					}
					field.SetValue(box, array);
				}
			}
			else if (type == typeof(string))
			{
				if (field.GetValue(box) == null)
					field.SetValue(box, string.Empty);
			}
			else if (type.IsValueType && !type.IsPrimitive && !type.IsEnum)
			{
				object inner = field.GetValue(box);
				FillArrays(inner);
				field.SetValue(box, inner);
			}
		}
	}
}
