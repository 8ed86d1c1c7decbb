// The game's ScriptModule data-table module: build step.
// Reads the C# sources that define the G_* structs and writes layout.inc: a C struct for each
// G_* struct, laid out as .NET marshals it (LayoutKind.Sequential, Pack, MarshalAs ByValArray /
// ByValTStr, CharSet Ansi = UTF-8 bytes, bool as 4-byte BOOL), and a field table built with
// offsetof, so the module fills rows by name. Usage: gen_layout OUT.inc [layout.txt] FILE.cs...
#include <cstdio>
#include <fstream>
#include <map>
#include <regex>
#include <set>
#include <sstream>
#include <string>
#include <vector>
using namespace std;

struct Field { string name, ctype, kind; int count; string sub; };  // count 0 = scalar
struct Struct { string name; int pack; vector<Field> fields; string err; };

static map<string, Struct> structs;
static set<string> enums;  // enums without a base type marshal as int
static vector<string> order;  // definition order, nested first

static string strip(const string& s)  // drop comments and '\r'
{
	string r; size_t i = 0;
	while (i < s.size()) {
		if (s.compare(i, 2, "//") == 0) { while (i < s.size() && s[i] != '\n') i++; }
		else if (s.compare(i, 2, "/*") == 0) { size_t e = s.find("*/", i + 2); i = e == string::npos ? s.size() : e + 2; }
		else if (s[i] == '"') { r += s[i++]; while (i < s.size() && s[i] != '"') { if (s[i] == '\\') r += s[i++]; r += s[i++]; } if (i < s.size()) r += s[i++]; }
		else if (s[i] == '\r') i++;
		else r += s[i++];
	}
	return r;
}

// C# type -> C type and value kind used by the row filler
static bool scalar(const string& t, string& c, string& k)
{
	static const map<string, pair<string, string>> m = {
		{"int", {"int32_t", "i32"}}, {"Int32", {"int32_t", "i32"}}, {"uint", {"uint32_t", "u32"}}, {"UInt32", {"uint32_t", "u32"}},
		{"long", {"int64_t", "i64"}}, {"Int64", {"int64_t", "i64"}}, {"ulong", {"uint64_t", "u64"}}, {"UInt64", {"uint64_t", "u64"}},
		{"short", {"int16_t", "i16"}}, {"Int16", {"int16_t", "i16"}}, {"ushort", {"uint16_t", "u16"}}, {"UInt16", {"uint16_t", "u16"}},
		{"byte", {"uint8_t", "u8"}}, {"Byte", {"uint8_t", "u8"}}, {"sbyte", {"int8_t", "i8"}}, {"char", {"uint8_t", "u8"}},
		{"bool", {"int32_t", "i32"}}, {"float", {"float", "f32"}}, {"Single", {"float", "f32"}}, {"double", {"double", "f64"}}};
	auto it = m.find(t);
	if (it == m.end()) return false;
	c = it->second.first; k = it->second.second; return true;
}

static void parse(const string& src, const string& file)
{
	static const regex er("enum\\s+(\\w+)\\s*\\{");
	for (sregex_iterator it(src.begin(), src.end(), er), end; it != end; ++it) enums.insert((*it)[1]);
	static const regex re("struct\\s+(\\w+)\\s*(:[^{]*)?\\{");
	for (sregex_iterator it(src.begin(), src.end(), re), end; it != end; ++it) {
		Struct st; st.name = (*it)[1]; st.pack = 0;
		size_t at = it->position(), prev = src.find_last_of(";}", at);
		string head = src.substr(prev == string::npos ? 0 : prev, at - (prev == string::npos ? 0 : prev));
		smatch pm; if (regex_search(head, pm, regex("Pack\\s*=\\s*(\\d+)"))) st.pack = stoi(pm[1]);
		size_t i = at + it->length(); int depth = 1; string stmt;
		for (; i < src.size() && depth > 0; i++) {
			char ch = src[i];
			if (ch == '{') {
				if (depth == 1 && stmt.find('(') == string::npos && stmt.find('=') == string::npos) {
					st.err = "property or nested type: " + stmt;
				}
				depth++; continue;
			}
			if (ch == '}') { if (--depth == 1) stmt.clear(); continue; }
			if (depth > 1) continue;
			if (ch != ';') { stmt += ch; continue; }
			string s = stmt; stmt.clear();
			string attrs; size_t p = s.find_first_not_of(" \t\n");
			while (p != string::npos && s[p] == '[') { size_t e = s.find(']', p); attrs += s.substr(p, e - p + 1); p = s.find_first_not_of(" \t\n", e + 1); }
			if (p == string::npos) continue;
			s = s.substr(p);
			size_t eq = s.find('='); if (eq != string::npos) s = s.substr(0, eq);
			istringstream ss(s); vector<string> w; string x; while (ss >> x) w.push_back(x);
			bool skip = false; vector<string> rest;
			for (auto& t : w) { if (t == "const" || t == "static") skip = true; else if (t != "public" && t != "private" && t != "internal" && t != "unsafe") rest.push_back(t); }
			if (skip || s.find('(') != string::npos) continue;
			if (rest.size() != 2) { st.err = "cannot read field '" + s + "'"; continue; }
			Field f; f.name = rest[1]; string t = rest[0]; f.count = 0;
			smatch sm; int size = regex_search(attrs, sm, regex("SizeConst\\s*=\\s*(\\d+)")) ? stoi(sm[1]) : -1;
			bool arr = t.size() > 2 && t.compare(t.size() - 2, 2, "[]") == 0;
			if (arr) t = t.substr(0, t.size() - 2);
			if (t == "string") {
				if (attrs.find("ByValTStr") == string::npos || size < 0) st.err = f.name + ": string without ByValTStr";
				f.ctype = "char"; f.kind = "str"; f.count = size;
			} else {
				if (arr && (attrs.find("ByValArray") == string::npos || size < 0)) st.err = f.name + ": array without ByValArray";
				if (!scalar(t, f.ctype, f.kind)) { f.ctype = t; f.kind = "sub"; f.sub = t; }
				if (arr) { f.count = size; if (f.kind == "u8") f.kind = "str"; }  // byte[] holds text
			}
			st.fields.push_back(f);
		}
		if (structs.count(st.name)) st.err = "defined twice";
		if (!st.err.empty()) st.err = file + ": " + st.err;
		structs[st.name] = st;
	}
}

static set<string> done;
static void emit(ostream& o, const string& n)
{
	if (done.count(n)) return;
	done.insert(n);
	const Struct& st = structs.at(n);
	if (!st.err.empty()) { fprintf(stderr, "gen_layout: %s: %s\n", n.c_str(), st.err.c_str()); exit(1); }
	for (auto& f : const_cast<Struct&>(st).fields) if (f.kind == "sub" && enums.count(f.sub)) { f.ctype = "int32_t"; f.kind = "i32"; f.sub.clear(); }
	for (auto& f : st.fields) if (f.kind == "sub") {
		if (!structs.count(f.sub)) { fprintf(stderr, "%s: unknown struct %s\n", n.c_str(), f.sub.c_str()); exit(1); }
		emit(o, f.sub);
	}
	if (st.pack) o << "#pragma pack(push, " << st.pack << ")\n";
	o << "struct " << n << " {";
	for (auto& f : st.fields) o << " " << f.ctype << " " << f.name << (f.count ? "[" + to_string(f.count) + "]" : "") << ";";
	o << " };\n";
	if (st.pack) o << "#pragma pack(pop)\n";
	order.push_back(n);
}

int main(int argc, char** argv)
{
	if (argc < 3) { fprintf(stderr, "usage: gen_layout OUT.inc [LAYOUT.txt] FILE.cs...\n"); return 2; }
	int first = 2; string txt;
	if (string(argv[2]).size() > 4 && string(argv[2]).substr(string(argv[2]).size() - 4) == ".txt") { txt = argv[2]; first = 3; }
	for (int i = first; i < argc; i++) {
		ifstream in(argv[i], ios::binary); if (!in) { fprintf(stderr, "cannot read %s\n", argv[i]); return 1; }
		stringstream b; b << in.rdbuf(); parse(strip(b.str()), argv[i]);
	}
	ostringstream o;
	o << "// generated by gen_layout from the C# G_* structs: do not edit\n";
	for (auto& kv : structs) if (kv.first.compare(0, 2, "G_") == 0) emit(o, kv.first);
	// field table: name, offset, kind, element count (0 scalar), element size, nested layout
	for (auto& n : order) {
		o << "static const FieldDef F_" << n << "[] = {";
		for (auto& f : structs[n].fields)
			o << " {\"" << f.name << "\", offsetof(" << n << ", " << f.name << "), K_" << f.kind << ", " << f.count
			  << ", sizeof(" << n << "::" << f.name << ")" << (f.count ? "/" + to_string(f.count) : "") << ", "
			  << (f.kind == "sub" ? "&L_" + f.sub : string("nullptr")) << "},";
		o << " {nullptr, 0, K_i32, 0, 0, nullptr} };\n";
		o << "static const Layout L_" << n << " = { \"" << n << "\", sizeof(" << n << "), F_" << n << " };\n";
	}
	o << "static const Layout* const ALL_LAYOUTS[] = {";
	for (auto& n : order) o << " &L_" << n << ",";
	o << " nullptr };\n";
	string out = o.str();
	ifstream old(argv[1], ios::binary); stringstream ob; if (old) ob << old.rdbuf();
	if (ob.str() != out) { ofstream f(argv[1], ios::binary); f << out; }  // keep the timestamp when nothing changed
	if (!txt.empty()) {
		ofstream t(txt);
		for (auto& n : order) { t << n << ":"; for (auto& f : structs[n].fields) t << " " << f.kind << (f.count ? "[" + to_string(f.count) + "]" : "") << " " << f.name; t << "\n"; }
	}
	return 0;
}
