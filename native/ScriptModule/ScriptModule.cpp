// The game's ScriptModule data-table module (libScriptModule.so), loaded by ScriptInfo's
// DllImport("ScriptModule"). G_InitModule takes the config folder, G_ReadModule reads one
// tab-separated file per table there (TABLE.bytes as ScriptInfo.Awake copies it, else TABLE.txt):
// a header row of field names, then one row per record. Numbers as text, arrays as
// comma-separated lists, byte[]/ByValTStr fields as UTF-8 text, "a.b" for field b of the nested
// struct (array) a. Each G_Get* finds the row whose key fields match and copies it, laid out
// as the C# struct marshals (layout.inc, generated from the C# sources), into the caller's struct.
#include <cstddef>
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <sstream>
#include <string>
#include <vector>
using namespace std;

enum Kind { K_i32, K_u32, K_i64, K_u64, K_i16, K_u16, K_i8, K_u8, K_f32, K_f64, K_str, K_sub };
struct Layout;
struct FieldDef { const char* name; size_t off; Kind kind; int count; size_t esize; const Layout* sub; };
struct Layout { const char* name; size_t size; const FieldDef* fields; };

#include "layout.inc"

// link tables that have no C# struct of their own: a key and a value column
#define PAIR(T, A, B) struct T { int32_t A, B; }; \
	static const FieldDef F_##T[] = { {#A, offsetof(T, A), K_i32, 0, 4, nullptr}, {#B, offsetof(T, B), K_i32, 0, 4, nullptr}, {nullptr, 0, K_i32, 0, 0, nullptr} }; \
	static const Layout L_##T = { #T, sizeof(T), F_##T };
PAIR(G_RegionBuilding, iBuildID, iRegionID)        // building -> region it stands in
PAIR(G_RegionLink, iRegionID, iLinkID)             // region -> neighbouring region
PAIR(G_TaskMasterLevel, iMasterLevel, iTaskID)     // master level -> tasks it opens
PAIR(G_TaskFront, iTaskID, iFrontTaskID)           // task -> task that must be done first
PAIR(G_VipGradePrivilege, iGrade, iPriID)          // VIP grade -> its privileges

// table file name, row struct
#define TABLES(X) \
	X(G_ActiveEventData, G_ActiveEventData) X(G_ActiveEventReward, G_ActiveEventReward) X(G_ActiveEventType, G_ActiveEventType) \
	X(G_Army, G_Army) X(G_ArmyFighting, G_ArmyFighting) X(G_ArmyGrade, G_ArmyGrade) X(G_AttributesReward, G_AttributesReward) \
	X(G_Barrack, G_Barrack) X(G_BattleArray, G_BattleArray) X(G_BlessUpgrade, G_BlessUpgrade) X(G_BossAct, G_BossAct) \
	X(G_BossActEffect, G_BossActEffect) X(G_BossBase, G_BossBase) X(G_BossGradeRule, G_BossGradeRule) X(G_BossReward, G_BossReward) \
	X(G_BossSkillRule, G_BossSkillRule) X(G_Building, G_Building) X(G_BuildingEvent, G_BuildingEventProbability) \
	X(G_BuildingProduct, G_BuildingProduct) X(G_BuildingProductInfo, G_BuildingProductInfo) X(G_BuildingType, G_BuildingType) \
	X(G_BuildingUpgrade, G_BuildingUpgrade) X(G_BuildingUpgrdeEffect, G_BuildingUpgrdeEffect) X(G_CSActivityInfo, G_CSActivityInfo) \
	X(G_CSFightBet, G_CSFightBet) X(G_CSFightInspire, G_CSFightInspire) X(G_CSFinalEightReward, G_CSFinalEightReward) \
	X(G_ChargeData, G_ChargeData) X(G_CivilUpgrade, G_CivilUpgrade) X(G_ClassStatus, G_ClassStatus) \
	X(G_CostRewardGroup, G_CostRewardGroup) X(G_DailyQuest, G_DailyQuest) X(G_DailyQuestReward, G_DailyQuestReward) \
	X(G_DailySignIn, G_DailySignIn) X(G_DragonBall, G_DragonBall) X(G_EquipSkill, G_EquipSkill) X(G_Equipment, G_Equipment) \
	X(G_Event, G_Event) X(G_EventAward, G_EventAward) X(G_EventMonsterGroup, G_MonsterGroup) X(G_FightEvent, G_FightEventProbablity) \
	X(G_FightTeamBless, G_FightTeamBless) X(G_FightTeamDonate, G_FightTeamDonate) X(G_FightTeamRecruit, G_FightTeamRecruit) \
	X(G_FightTeamResCount, G_FightTeamResCount) X(G_FightTeamUpgrade, G_FightTeamUpgrade) X(G_FightingScene, G_FightingScene) \
	X(G_FunctionOpen, G_FunctionOpen) X(G_GoodsCount, G_GoodsCount) X(G_GoodsGroup, G_GoodsGroup) X(G_GoodsWeights, G_GoodsWeights) \
	X(G_GradeStatus, G_GradeStatus) X(G_HelpInfo, G_HelpInfo) X(G_HelpInfoId, G_HelpInfoId) X(G_ItemBase, G_ItemBase) \
	X(G_ItemBuff, G_ItemBuff) X(G_ItemChest, G_ItemChest) X(G_ItemChip, G_ItemChip) X(G_ItemDesign, G_ItemDesign) \
	X(G_ItemEffect, G_ItemEffect) X(G_ItemGem, G_ItemGem) X(G_ItemTitle, G_ItemTitle) X(G_MarketBlackGoods, G_MarketBlackGoods) \
	X(G_MarketBlackPayGoods, G_MarketBlackGoods) X(G_MarketMallGoods, G_MarketMallGoods) X(G_MarketNormalGoods, G_MarketNormalGoods) \
	X(G_MarketPersonal, G_MarketMallGoods) X(G_MasterExperience, G_MasterExperience) X(G_MasterTitle, G_MasterTitle) \
	X(G_MonsterBaseInfo, G_MonsterBaseInfo) X(G_MonsterGroup, G_MonsterGroup) X(G_MonsterType, G_MonsterType) \
	X(G_PetAddition, G_PetAddition) X(G_PetCave, G_PetCave) X(G_PetDevour, G_PetDevour) X(G_PetEvent, G_NormalEventProbability) \
	X(G_PetField, G_PetField) X(G_PetSkill, G_PetSkill) X(G_PetSkillUpGrade, G_PetSkillUpGrade) X(G_PetUpgrade, G_PetUpgrade) \
	X(G_Point, G_Point) X(G_PointChest, G_PointChest) X(G_PointEvent, G_PointEvent) X(G_PointInfo, G_PointInfo) \
	X(G_RankStatus, G_RankStatus) X(G_RegionBuilding, G_RegionBuilding) X(G_RegionLink, G_RegionLink) \
	X(G_RegionResource, G_RegionResource) X(G_ResProductionLimit, G_ResProductionLimit) X(G_ResourceArea, G_ResourceArea) \
	X(G_ResourceQuality, G_ResourceQuality) X(G_ResourceScene, G_ResourceScene) X(G_ResourceSpot, G_ResourceSpot) \
	X(G_SceneReward, G_SceneReward) X(G_SceneShadeOpen, G_SceneShadeOpen) X(G_SeekWallAddition, G_SeekWallAddition) \
	X(G_SkillAffect, G_SkillAffect) X(G_SkillMain, G_SkillMain) X(G_SoldierType, G_SoldierType) X(G_SummonAttr, G_SummonAttr) \
	X(G_TalentGroup, G_TalentGroup) X(G_TalentStatus, G_TalentStatus) X(G_TameDragon, G_TameDragon) X(G_TaskArena, G_TaskArena) \
	X(G_TaskCity, G_TaskCity) X(G_TaskDuplicate, G_TaskDuplicate) X(G_TaskFight, G_TaskFight) X(G_TaskFront, G_TaskFront) \
	X(G_TaskItem, G_TaskItem) X(G_TaskMasterLevel, G_TaskMasterLevel) X(G_TaskPotential, G_TaskPotential) \
	X(G_TaskRelation, G_TaskRelation) X(G_TaskReward, G_TaskReward) X(G_TaskSmithy, G_TaskSmithy) X(G_TaskSubTask, G_TaskSubTask) \
	X(G_TaskSystem, G_TaskSystem) X(G_TaskUpgrade, G_TaskUpgrade) X(G_TeamDuplicate, G_TeamDuplicate) X(G_TopReward, G_TopReward) \
	X(G_TowerArea, G_TowerArea) X(G_TowerCheckPoint, G_TowerCheckPoint) X(G_TowerHelpReward, G_TowerHelpReward) \
	X(G_TowerProductReward, G_TowerProductReward) X(G_TowerTeamReward, G_TowerTeamReward) X(G_TowerTreasureBase, G_TowerTreasureBase) \
	X(G_TowerTreasureGroup, G_TowerTreasureGroup) X(G_TreasureEvent, G_NormalEventProbability) X(G_TurntableBase, G_TurntableBase) \
	X(G_TurntableRelation, G_TurntableRelation) X(G_TurntableReward, G_TurntableReward) X(G_ValueRange, G_ValueRange) \
	X(G_VipGradePrivilege, G_VipGradePrivilege) X(G_VipItem, G_VipItem) X(G_VipPrivilege, G_VipPrivilege) \
	X(G_VipRoleAdd, G_VipRoleAdd) X(G_VipType, G_VipType) X(G_Warehouse, G_Warehouse) X(G_WorkerEvent, G_NormalEventProbability) \
	X(G_WorldScene, G_WorldScene) X(G_WorldSceneReward, G_WorldSceneReward) X(G_WorshipReward, G_WorshipReward) \
	X(G_WorshipType, G_WorshipType) \
	X(G_BattleFlag, G_BattleFlag) X(G_ElmMarrow, G_ElmMarrow) X(G_ElmRubble, G_ElmRubble) X(G_ElmUpgrade, G_ElmUpgrade) \
	X(G_EnchantData, G_EnchantData) X(G_EnchantReward, G_EnchantReward) X(G_EnchantUpgrade, G_EnchantUpgrade) X(G_EquipForge, G_EquipForge)

struct Table { const char* name; const Layout* L; vector<string> rows; };
#define T_ENUM(n, s) n,
enum TableId { TABLES(T_ENUM) T_COUNT };
#define T_INIT(n, s) {#n, &L_##s, {}},
static Table tabs[] = { TABLES(T_INIT) };
static string g_path;

#define EXPORT extern "C" __attribute__((visibility("default")))

// ---- reading the tables ----

static const FieldDef* field(const Layout* L, const string& name)
{
	for (const FieldDef* f = L->fields; f->name; f++) if (name == f->name) return f;
	return nullptr;
}

static void put(char* p, Kind k, const char* s)  // one number into place
{
	switch (k) {
	case K_f32: { float v = strtof(s, nullptr); memcpy(p, &v, 4); break; }
	case K_f64: { double v = strtod(s, nullptr); memcpy(p, &v, 8); break; }
	default: {
		long long v = strtoll(s, nullptr, 0);
		if (k == K_u32 || k == K_u64) v = (long long)strtoull(s, nullptr, 0);
		size_t n = (k == K_i64 || k == K_u64) ? 8 : (k == K_i32 || k == K_u32) ? 4 : (k == K_i16 || k == K_u16) ? 2 : 1;
		memcpy(p, &v, n);  // little-endian
	}
	}
}

// where a column goes: base offset, the field, how many elements and their stride
struct Column { size_t off; const FieldDef* f; int count; size_t stride; };

static bool column(const Layout* L, const string& name, Column& c)
{
	size_t dot = name.find('.');
	const FieldDef* f = field(L, name.substr(0, dot));
	if (!f) return false;
	if (dot == string::npos) {
		if (f->kind == K_sub) return false;
		c = { f->off, f, f->kind == K_str ? 1 : (f->count ? f->count : 1), f->esize };
		return true;
	}
	if (f->kind != K_sub) return false;
	const FieldDef* g = field(f->sub, name.substr(dot + 1));
	if (!g || g->kind == K_sub || (g->count && g->kind != K_str && f->count)) return false;
	c = { f->off + g->off, g, f->count ? f->count : 1, f->esize };
	if (!f->count && g->count && g->kind != K_str) { c.count = g->count; c.stride = g->esize; }
	return true;
}

static void cell(char* row, const Column& c, const string& text)
{
	if (c.f->kind == K_str && c.count == 1) {  // UTF-8 text, cut on a character boundary, NUL-ended
		size_t n = text.size(), max = c.f->count - 1;
		if (n > max) { n = max; while (n > 0 && (text[n] & 0xC0) == 0x80) n--; }
		memcpy(row + c.off, text.data(), n);
		return;
	}
	size_t i = 0; int k = 0;
	while (i <= text.size() && k < c.count) {
		size_t e = text.find(',', i); if (e == string::npos) e = text.size();
		string v = text.substr(i, e - i);
		if (c.f->kind == K_str) { Column one = { c.off + k * c.stride, c.f, 1, 0 }; cell(row, one, v); }
		else if (!v.empty()) put(row + c.off + k * c.stride, c.f->kind, v.c_str());
		k++; i = e + 1;
	}
}

static vector<string> split(const string& line)
{
	vector<string> v; size_t i = 0;
	for (;;) { size_t e = line.find('\t', i); v.push_back(line.substr(i, e == string::npos ? string::npos : e - i)); if (e == string::npos) return v; i = e + 1; }
}

static bool load(Table& t)
{
	t.rows.clear();
	ifstream in(g_path + t.name + ".bytes", ios::binary);
	if (!in) in.open(g_path + t.name + ".txt", ios::binary);
	if (!in) { fprintf(stderr, "ScriptModule: %s%s: no such table file\n", g_path.c_str(), t.name); return false; }
	string line; vector<Column> cols; bool ok = true, head = true; int n = 0;
	while (getline(in, line)) {
		n++;
		if (!line.empty() && line.back() == '\r') line.pop_back();
		if (head && line.compare(0, 3, "\xEF\xBB\xBF") == 0) line = line.substr(3);
		if (line.empty() || line[0] == '#') continue;
		vector<string> cells = split(line);
		if (head) {
			head = false;
			for (auto& h : cells) {
				Column c;
				if (!column(t.L, h, c)) { fprintf(stderr, "ScriptModule: %s: no field '%s' in %s\n", t.name, h.c_str(), t.L->name); ok = false; c.f = nullptr; }
				cols.push_back(c);
			}
			continue;
		}
		string row(t.L->size, '\0');
		if (cells.size() > cols.size()) { fprintf(stderr, "ScriptModule: %s line %d: more cells than columns\n", t.name, n); ok = false; }
		for (size_t i = 0; i < cells.size() && i < cols.size(); i++) if (cols[i].f) cell(&row[0], cols[i], cells[i]);
		t.rows.push_back(row);
	}
	return ok;
}

// ---- finding rows ----

static int geti(const Table& t, const string& row, const char* name)  // an int field of a row
{
	const FieldDef* f = field(t.L, name);
	if (!f || f->kind != K_i32 || f->count) { fprintf(stderr, "ScriptModule: %s has no int field %s\n", t.L->name, name); return 0; }
	int32_t v; memcpy(&v, row.data() + f->off, 4); return v;
}

struct Key { const char* name; int value; };
static const string* find(TableId id, initializer_list<Key> keys)
{
	for (const string& r : tabs[id].rows) {
		bool ok = true;
		for (const Key& k : keys) if (geti(tabs[id], r, k.name) != k.value) { ok = false; break; }
		if (ok) return &r;
	}
	return nullptr;
}

static int copy(TableId id, const string* r, void* out)
{
	if (!r || !out) return 0;
	memcpy(out, r->data(), tabs[id].L->size);
	return 1;
}

static int get(TableId id, void* out, initializer_list<Key> keys) { return copy(id, find(id, keys), out); }

// values of one column over the rows that match, each once
static vector<int> values(TableId id, const char* col, initializer_list<Key> keys = {})
{
	vector<int> v;
	for (const string& r : tabs[id].rows) {
		bool ok = true;
		for (const Key& k : keys) if (geti(tabs[id], r, k.name) != k.value) { ok = false; break; }
		int x = geti(tabs[id], r, col);
		if (ok && x != 0) { bool seen = false; for (int y : v) if (y == x) seen = true; if (!seen) v.push_back(x); }
	}
	return v;
}

// a list into the caller's buffer (ref IntPtr + byte length): returns how many were written
static int tobuf(const vector<int>& v, int32_t** pp, int len)
{
	if (!pp || !*pp || len < 0) return 0;
	int n = (int)v.size(); if (n > len / 4) n = len / 4;
	for (int i = 0; i < n; i++) (*pp)[i] = v[i];
	return n;
}

// a list into a { int count; int list[N]; } struct
static void tolist(const vector<int>& v, void* out, const Layout& L)
{
	if (!out) return;
	int cap = L.fields[1].count;
	int32_t* p = (int32_t*)out; int n = (int)v.size(); if (n > cap) n = cap;
	memset(p, 0, 4 * (cap + 1));
	p[0] = n;
	for (int i = 0; i < n; i++) p[1 + i] = v[i];
}

// row number i of a table, in file order
static int at(TableId id, int i, void* out) { return (i >= 0 && i < (int)tabs[id].rows.size()) ? copy(id, &tabs[id].rows[i], out) : 0; }

// the row with key == v whose [lo, hi] range holds x
static const string* inrange(TableId id, const char* key, int v, const char* lo, const char* hi, int x)
{
	for (const string& r : tabs[id].rows)
		if ((!key || geti(tabs[id], r, key) == v) && geti(tabs[id], r, lo) <= x && x <= geti(tabs[id], r, hi)) return &r;
	return nullptr;
}

// the row with key == v and the smallest col >= x
static const string* atleast(TableId id, const char* key, int v, const char* col, int x)
{
	const string* best = nullptr;
	for (const string& r : tabs[id].rows) {
		int c = geti(tabs[id], r, col);
		if (geti(tabs[id], r, key) == v && c >= x && (!best || c < geti(tabs[id], *best, col))) best = &r;
	}
	return best;
}

template <class T> static T fieldval(TableId id, const string& r, const char* name)
{
	T v{}; const FieldDef* f = field(tabs[id].L, name);
	if (f) memcpy(&v, r.data() + f->off, sizeof(T));
	return v;
}

// ---- module ----

EXPORT int G_InitModule(const char* path, int len)
{
	if (!path || len <= 0) return 0;
	g_path.assign(path, len);
	if (g_path.back() != '/') g_path += '/';
	return 1;
}

EXPORT int G_ReadModule()
{
	if (g_path.empty()) return 0;
	bool ok = true;
	for (Table& t : tabs) ok = load(t) && ok;
	return ok ? 1 : 0;
}

EXPORT void G_ReleaseModule()
{
	for (Table& t : tabs) t.rows.clear();
}

// ---- look-ups: table, then the key fields in the order of the arguments ----

#define GET1(fn, T, K) EXPORT int fn(int a, void* o) { return get(T, o, {{K, a}}); }
#define GET2(fn, T, K1, K2) EXPORT int fn(int a, int b, void* o) { return get(T, o, {{K1, a}, {K2, b}}); }
#define GET3(fn, T, K1, K2, K3) EXPORT int fn(int a, int b, int c, void* o) { return get(T, o, {{K1, a}, {K2, b}, {K3, c}}); }
#define AT(fn, T) EXPORT int fn(int i, void* o) { return at(T, i, o); }
#define NUM(fn, T) EXPORT int fn() { return (int)tabs[T].rows.size(); }
#define IDS(fn, T, C) EXPORT int fn(int32_t** pp, int len) { return tobuf(values(T, C), pp, len); }
#define IDS1(fn, T, C, K) EXPORT int fn(int a, int32_t** pp, int len) { return tobuf(values(T, C, {{K, a}}), pp, len); }

// buildings
GET1(G_GetBuildingTypeData, G_BuildingType, "iID")
GET1(G_GetBuildingData, G_Building, "iID")
GET2(G_GetBuildingUpgradeData, G_BuildingUpgrade, "iBT", "iGrade")
GET2(G_GetBuildingUpgradeEffectData, G_BuildingUpgrdeEffect, "iType", "iGrade")
GET1(G_GetCivilUpgrade, G_CivilUpgrade, "iCivilGrade")
GET1(G_GetWarehouse, G_Warehouse, "iBuildGrade")
GET1(G_GetBarrack, G_Barrack, "iBuildGrade")
GET1(G_GetSoldierType, G_SoldierType, "iTypeID")
GET2(G_GetProductTypeByBuildTypeGrade, G_BuildingProduct, "iBuildType", "iBuildGrade")
GET1(G_GetProductTypeByProductID, G_BuildingProduct, "iProductType")
GET1(G_GetProductInfo, G_BuildingProductInfo, "iID")
GET1(G_GetTameDragon, G_TameDragon, "iBuildGrade")
// the product types a building type offers up to a grade
EXPORT int G_GetProductTypeByBuildType(int type, int grade, void* o)
{
	vector<int> v;
	for (const string& r : tabs[G_BuildingProduct].rows)
		if (geti(tabs[G_BuildingProduct], r, "iBuildType") == type && geti(tabs[G_BuildingProduct], r, "iBuildGrade") <= grade) {
			int p = geti(tabs[G_BuildingProduct], r, "iProductType"); bool seen = false;
			for (int x : v) if (x == p) seen = true;
			if (!seen) v.push_back(p);
		}
	tolist(v, o, L_G_BuildTypeProductType);
	return (int)v.size();
}

// master, talents, skills
GET1(G_GetClassStatus, G_ClassStatus, "iClassID")
GET2(G_GetGradeStatus, G_GradeStatus, "iClassID", "iLevel")
GET1(G_GetRankStatus, G_RankStatus, "iLevel")
GET1(G_GetMasterExperience, G_MasterExperience, "iLevel")
GET2(G_GetTalentStatus, G_TalentStatus, "iTalentID", "iTargetID")
GET1(G_GetSkillMainData, G_SkillMain, "iID")
GET1(G_GetSkillAffectData, G_SkillAffect, "iID")
GET2(G_GetTalentGroup, G_TalentGroup, "iGroupID", "iTargetID")
IDS1(G_GetTalentList, G_TalentStatus, "iTalentID", "iGroupID")
IDS(G_GetTalentGroupList, G_TalentGroup, "iGroupID")
GET1(G_GetValueRange, G_ValueRange, "iIndex")
GET1(G_GetMasterTitle, G_MasterTitle, "iID")
IDS(G_GetMasterTitleList, G_MasterTitle, "iID")
GET1(G_GetItemTitle, G_ItemTitle, "iItemID")

// duplicates and monsters
GET3(G_GetFightingScene, G_FightingScene, "iWorldSceneID", "iSceneID", "iDifficultyCurrent")
GET2(G_GetSceneReward, G_SceneReward, "iSceneID", "iWorldSceneID")
GET2(G_GetTeamDuplicate, G_TeamDuplicate, "iSceneID", "iDifficulty")
GET2(G_GetMonsterGroup, G_MonsterGroup, "iDuplicateID", "iMonsterContingent")
GET1(G_GetGoodsGroup, G_GoodsGroup, "iGoodsGroupID")
GET1(G_GetGoodsWeights, G_GoodsWeights, "iGoodsGroupID")
GET1(G_GetGoodsCount, G_GoodsCount, "iGoodsGroupID")
GET1(G_GetWorldScene, G_WorldScene, "iSceneID")
GET2(G_GetWorldSceneReward, G_WorldSceneReward, "iWorldSceneID", "iRewardID")
GET1(G_GetSceneShadeOpen, G_SceneShadeOpen, "iWorldSceneID")
GET1(G_GetMonsterTypeData, G_MonsterType, "iTypeID")
GET1(G_GetMonsterBaseInfoData, G_MonsterBaseInfo, "iID")
GET1(G_GetBattleArray, G_BattleArray, "iBattleArrayID")

// items
GET1(G_GetItemBase, G_ItemBase, "iID")
GET1(G_GetItemGem, G_ItemGem, "iID")
GET1(G_GetItemDesign, G_ItemDesign, "iID")
GET1(G_GetEquipment, G_Equipment, "iID")
GET1(G_GetItemBuff, G_ItemBuff, "iID")
GET1(G_GetItemChip, G_ItemChip, "iID")
GET1(G_GetItemChest, G_ItemChest, "iID")
GET1(G_GetItemEffect, G_ItemEffect, "iID")
GET1(G_GetEquipSkillBySkill, G_EquipSkill, "iSkill")
IDS1(G_GetItemList, G_ItemBase, "iID", "iTID")
// the skill an equipment skill id gives at a level
EXPORT int G_GetEquipSkill(int id, int level, int32_t* skill)
{
	const string* r = inrange(G_EquipSkill, "iID", id, "iMinLevel", "iMaxLevel", level);
	if (!r) return 0;
	if (skill) *skill = geti(tabs[G_EquipSkill], *r, "iSkill");
	return 1;
}

// random events: the probability tables are read by row number
GET1(G_GetEvent, G_Event, "iID")
GET2(G_GetEventAward, G_EventAward, "iEventID", "iAwardID")
AT(G_GetPetEvent, G_PetEvent) NUM(G_GetPetEventNum, G_PetEvent)
AT(G_GetWorkerEvent, G_WorkerEvent) NUM(G_GetWorkerEventNum, G_WorkerEvent)
AT(G_GetTreasueEvent, G_TreasureEvent) NUM(G_GetTreasureEventNum, G_TreasureEvent)
AT(G_GetFightEvent, G_FightEvent) NUM(G_GetFightEvntNum, G_FightEvent)
AT(G_GetBuildingEvent, G_BuildingEvent) NUM(G_GetBuildingEventNum, G_BuildingEvent)
GET1(G_GetEventMonsterGroup, G_EventMonsterGroup, "iMonsterContingent")

// regions
EXPORT int G_GetRegionIDByBuildID(int build, int32_t* region)
{
	const string* r = find(G_RegionBuilding, {{"iBuildID", build}});
	if (!r) return 0;
	if (region) *region = geti(tabs[G_RegionBuilding], *r, "iRegionID");
	return 1;
}
GET1(G_GetRegionResource, G_RegionResource, "iID")
EXPORT int G_GetRegionLink(int region, void* o)
{
	vector<int> v = values(G_RegionLink, "iLinkID", {{"iRegionID", region}});
	tolist(v, o, L_G_RegionList);
	return v.empty() ? 0 : 1;
}
EXPORT void G_GetRegionList(void* o) { tolist(values(G_RegionResource, "iID"), o, L_G_RegionList); }

// tasks
EXPORT void G_GetTaskMasterLevel(int level, void* o) { tolist(values(G_TaskMasterLevel, "iTaskID", {{"iMasterLevel", level}}), o, L_G_TaskList); }
EXPORT int G_GetTaskFrontTask(int task, void* o)
{
	vector<int> v = values(G_TaskFront, "iFrontTaskID", {{"iTaskID", task}});
	tolist(v, o, L_G_TaskList);
	return v.empty() ? 0 : 1;
}
EXPORT void G_GetSubTask(int task, void* o)
{
	vector<int> v;
	if (const string* r = find(G_TaskRelation, {{"iTaskID", task}}))
		for (const char* c : {"iSubTaskID1", "iSubTaskID2", "iSubTaskID3", "iSubTaskID4"})
			if (int s = geti(tabs[G_TaskRelation], *r, c)) v.push_back(s);
	tolist(v, o, L_G_TaskList);
}
GET1(G_GetSubTaskInfo, G_TaskSubTask, "iSubTaskID")
GET1(G_GetUpgradeTaskInfo, G_TaskUpgrade, "iSubTaskID")
GET1(G_GetDuplicateTaskInfo, G_TaskDuplicate, "iSubTaskID")
GET1(G_GetItemTaskInfo, G_TaskItem, "iSubTaskID")
GET1(G_GetSmithyTaskInfo, G_TaskSmithy, "iSubTaskID")
GET1(G_GetPotentialTaskInfo, G_TaskPotential, "iSubTaskID")
GET1(G_GetCityTaskInfo, G_TaskCity, "iSubTaskID")
GET1(G_GetArenaTaskInfo, G_TaskArena, "iSubTaskID")
GET1(G_GetFightTaskInfo, G_TaskFight, "iSubTaskID")
GET1(G_GetRewardTaskInfo, G_TaskReward, "iTaskID")
GET1(G_GetTaskInfo, G_TaskRelation, "iTaskID")
GET1(G_GetTaskSystem, G_TaskSystem, "iSubID")
EXPORT int G_GetMainTaskRewardType(int task, int32_t* type)
{
	const string* r = find(G_TaskRelation, {{"iTaskID", task}});
	if (!r) return 0;
	if (type) *type = geti(tabs[G_TaskRelation], *r, "iRewardGet");
	return 1;
}
IDS(G_GetDailyQuestList, G_DailyQuest, "iQuestId")
GET1(G_GetDailyQuestData, G_DailyQuest, "iQuestId")
GET1(G_GetDailyQuestRewardData, G_DailyQuestReward, "iLevel")
GET2(G_GetDailySignInData, G_DailySignIn, "iDate", "iDiamonCost")

// army
GET1(G_GetArmy, G_Army, "iArmyID")
GET2(G_GetArmyFighting, G_ArmyFighting, "iID", "iGrade")
GET2(G_GetArmyGrade, G_ArmyGrade, "iArmyID", "iArmyGrade")
IDS(G_GetArmyList, G_Army, "iArmyID")

// pets
GET1(G_GetPetField, G_PetField, "iTrainID")
EXPORT void G_GetPetCaveList(void* o) { tolist(values(G_PetCave, "iID"), o, L_G_PetInfoList); }
GET2(G_GetPetCave, G_PetCave, "iID", "iGrade")
GET1(G_GetPetUpgrade, G_PetUpgrade, "iGrade")
GET1(G_GetPetAddition, G_PetAddition, "iID")
GET1(G_GetPetSkill, G_PetSkill, "iID")
GET2(G_GetPetDevour, G_PetDevour, "iID", "iItemID")
GET1(G_GetPetSkillUpGradeEx, G_PetSkillUpGrade, "iSkillID")

// market
IDS(G_GetMarketNormalList, G_MarketNormalGoods, "iGoodsID")
GET1(G_GetMarketNomalGoods, G_MarketNormalGoods, "iGoodsID")
IDS(G_GetMarketMallList, G_MarketMallGoods, "iGoodsID")
GET1(G_GetMarketMallGoods, G_MarketMallGoods, "iGoodsID")
GET1(G_GetMarketPersonal, G_MarketPersonal, "iGoodsID")
GET1(G_GetMarketBlackPayGoods, G_MarketBlackPayGoods, "iGoodsID")
// black market goods; a master grade (when given) must lie in the goods' grade range (the post is not in the table)
EXPORT int G_GetMarketBlackGoods(int id, int /*post*/, int grade, void* o)
{
	for (const string& r : tabs[G_MarketBlackGoods].rows)
		if (geti(tabs[G_MarketBlackGoods], r, "iGoodsID") == id && (grade <= 0 ||
			(geti(tabs[G_MarketBlackGoods], r, "iMinGrade") <= grade && grade <= geti(tabs[G_MarketBlackGoods], r, "iMaxGrade"))))
			return copy(G_MarketBlackGoods, &r, o);
	return 0;
}

// VIP
GET1(G_GetVipTypeInfo, G_VipType, "iGrade")
GET1(G_GetVipItemInfo, G_VipItem, "iItemId")
GET1(G_GetVipPrivilege, G_VipPrivilege, "iPriID")
GET1(G_GetVipRoleAdd, G_VipRoleAdd, "iPriID")
// the privilege that unlocks a building: its value (fPriProperty) is the building id
EXPORT int G_GetVipPriIDByBuildID(int build)
{
	for (const string& r : tabs[G_VipPrivilege].rows)
		if (geti(tabs[G_VipPrivilege], r, "iPriType") == 1 /* VIP_PRIVILEGE_BUILD */ && (int)fieldval<float>(G_VipPrivilege, r, "fPriProperty") == build)
			return geti(tabs[G_VipPrivilege], r, "iPriID");
	return 0;
}
EXPORT void G_GetVipPriList(int grade, void* o) { tolist(values(G_VipGradePrivilege, "iPriID", {{"iGrade", grade}}), o, L_G_VipPriList); }
EXPORT void G_GetVipGrade(void* o) { tolist(values(G_VipType, "iGrade"), o, L_G_VipGradeList); }
// price of the lifetime VIP (cost < 0, as in G_VipType.iDiamod) less the remaining time of the
// current VIP (seconds), credited per day at the day price of the dearest timed VIP grade
EXPORT void G_VIP4Cost(int cost, int32_t* diamond, int64_t* time)
{
	double perDay = 0;
	for (const string& r : tabs[G_VipType].rows) {
		int days = geti(tabs[G_VipType], r, "iTime"), price = -geti(tabs[G_VipType], r, "iDiamod");
		if (days > 0 && price > 0 && (double)price / days > perDay) perDay = (double)price / days;
	}
	int64_t left = (time && *time > 0) ? *time : 0;
	int64_t v = cost + (int64_t)(left / 86400 * perDay);
	if (v > 0) v = 0;
	if (diamond) *diamond = (int32_t)v;
}
IDS(G_GetChargeList, G_ChargeData, "iPID")
GET1(G_GetChargeData, G_ChargeData, "iPID")

// activities
GET1(G_GetActiveEvent, G_ActiveEventData, "iAEID")
GET1(G_GetActiveEventReward, G_ActiveEventReward, "iAEID")
GET1(G_GetActiveEventType, G_ActiveEventType, "iType")
GET1(G_GetTurntableBase, G_TurntableBase, "iTurntableID")
GET1(G_GetTurntableRelation, G_TurntableRelation, "iIndex")
GET1(G_GetTurntableReward, G_TurntableReward, "iRewardID")
// all positions of a turntable, into the caller's array of G_TurntableRelation
EXPORT void G_GetTurntableRelationList(void* o, int type)
{
	char* p = (char*)o;
	for (const string& r : tabs[G_TurntableRelation].rows)
		if (p && geti(tabs[G_TurntableRelation], r, "iTurnTableID") == type) { memcpy(p, r.data(), r.size()); p += r.size(); }
}
GET1(G_GetDragonBall, G_DragonBall, "iDBID")
GET1(G_GetWorshipType, G_WorshipType, "iType")
EXPORT int G_GetWorshipReward(int type, int grade, void* o) { return copy(G_WorshipReward, atleast(G_WorshipReward, "iType", type, "iMaxGrade", grade), o); }
// 1 when the item is in one of the item groups that a worship type rewards
EXPORT int G_CheckItemForWorship(int item, int type)
{
	for (const string& r : tabs[G_WorshipReward].rows) {
		if (geti(tabs[G_WorshipReward], r, "iType") != type) continue;
		for (const char* c : {"iItemGroupID1", "iItemGroupID2"})
			if (const string* g = find(G_GoodsGroup, {{"iGoodsGroupID", geti(tabs[G_WorshipReward], r, c)}})) {
				struct G_GoodsGroup gg; memcpy(&gg, g->data(), sizeof gg);
				for (int id : gg.iGoodsID) if (id == item && id != 0) return 1;
			}
	}
	return 0;
}

// resource grab
GET1(G_GetResourceArea, G_ResourceArea, "iAreaID")
GET1(G_GetResourceScene, G_ResourceScene, "iSceneID")
GET2(G_GetResourceSpot, G_ResourceSpot, "iSceneID", "iSpotID")
GET1(G_GetResourceQuality, G_ResourceQuality, "iQuality")
EXPORT int G_HasResourceSpot(int scene, int spot) { return find(G_ResourceSpot, {{"iSceneID", scene}, {"iSpotID", spot}}) ? 1 : 0; }
// key = scene id in the high 32 bits, spot id in the low 32 bits
EXPORT int G_HasResourceSpotKey(int64_t key) { return G_HasResourceSpot((int)(key >> 32), (int)(key & 0xFFFFFFFF)); }
IDS(G_GetResoureAreaIDList, G_ResourceArea, "iAreaID")
IDS1(G_GetResoureSceneIDList, G_ResourceScene, "iSceneID", "iAreaID")
IDS1(G_GetResoureSpotIDList, G_ResourceSpot, "iSpotID", "iSceneID")
EXPORT int G_GetResProductionLimit(int scene, int grade, void* o) { return copy(G_ResProductionLimit, inrange(G_ResProductionLimit, "iSceneID", scene, "iMinGrade", "iMaxGrade", grade), o); }
AT(G_GetFunctionOpen, G_FunctionOpen)

// tower
GET1(G_GetTowerArea, G_TowerArea, "iAreaID")
GET1(G_GetTowerCheckPoint, G_TowerCheckPoint, "iCPID")
GET2(G_GetTowerTeamReward, G_TowerTeamReward, "iRewardID", "iNum")
GET2(G_GetTowerProductReward, G_TowerProductReward, "iProductID", "iSlotID")
GET2(G_GetTowerHelpReward, G_TowerHelpReward, "iHelpID", "iSlotID")
GET1(G_GetTowerTreasureGroup, G_TowerTreasureGroup, "iGroupID")
GET1(G_GetTowerTreasureBase, G_TowerTreasureBase, "iTreasureID")
EXPORT void G_GetTowerAreaList(void* o) { tolist(values(G_TowerArea, "iAreaID"), o, L_G_TowerAreaList); }
EXPORT void G_GetTowerCheckPointList(int area, void* o) { tolist(values(G_TowerCheckPoint, "iCPID", {{"iAreaID", area}}), o, L_G_TowerCheckPointList); }
GET1(G_GetAttributesReward, G_AttributesReward, "iID")

// world boss
GET1(G_GetBossBase, G_BossBase, "iAEID")
IDS(G_GetBossAEIDList, G_BossBase, "iAEID")
EXPORT float G_GetBossSkillRule(int skill, int target)
{
	const string* r = find(G_BossSkillRule, {{"iSkillID", skill}, {"iTargetID", target}});
	return r ? fieldval<float>(G_BossSkillRule, *r, "fGain") : 0.0f;
}
// grades the boss gains after a time: the row of the rule with the largest iTime <= time
EXPORT int G_GetBossGradeRule(int rule, int time)
{
	const string* best = nullptr; const Table& t = tabs[G_BossGradeRule];
	for (const string& r : t.rows)
		if (geti(t, r, "iGradeRuleID") == rule && geti(t, r, "iTime") <= time && (!best || geti(t, r, "iTime") > geti(t, *best, "iTime"))) best = &r;
	return best ? geti(t, *best, "iAddGrade") : 0;
}
EXPORT int G_GetBossReward(int type, int top, void* o) { return copy(G_BossReward, inrange(G_BossReward, "iType", type, "iTopBegin", "iTopEnd", top), o); }
GET1(G_GetBossAct, G_BossAct, "iActType")
GET1(G_GetBossActEffect, G_BossActEffect, "iActNum")
// the highest act number and courage of the act effects
EXPORT int G_GetBossActMax(int32_t* actMax, int32_t* courageMax)
{
	int a = 0, c = 0; const Table& t = tabs[G_BossActEffect];
	for (const string& r : t.rows) { if (geti(t, r, "iActNum") > a) a = geti(t, r, "iActNum"); if (geti(t, r, "iCourage") > c) c = geti(t, r, "iCourage"); }
	if (actMax) *actMax = a;
	if (courageMax) *courageMax = c;
	return t.rows.empty() ? 0 : 1;
}

// cross-server fight
GET2(G_GetCSFightBet, G_CSFightBet, "iRound", "iIndex")
GET2(G_GetCSFinalEightReward, G_CSFinalEightReward, "iRound", "iWin")
GET2(G_GetCSFightInspire, G_CSFightInspire, "iInspireID", "iGrade")
IDS1(G_GetCSFightBetList, G_CSFightBet, "iIndex", "iRound")
GET1(G_GetCSActivityInfo, G_CSActivityInfo, "iActiveID")
IDS(G_GetCSActivityList, G_CSActivityInfo, "iActiveID")

// dragon island points
GET1(G_GetPoint, G_Point, "iID")
EXPORT int G_GetPointInfo(int id, int level, void* o) { return copy(G_PointInfo, inrange(G_PointInfo, "iID", id, "iLeverMin", "iLeverMax", level), o); }
GET1(G_GetPointEvent, G_PointEvent, "iID")
GET2(G_GetPointChest, G_PointChest, "iType", "iLimit")
IDS(G_GetAllPointID, G_Point, "iID")
IDS1(G_GetAllChestLimit, G_PointChest, "iLimit", "iType")

// help
IDS(G_GetAllMainID, G_HelpInfoId, "iMainId")
IDS1(G_GetAllSubID, G_HelpInfoId, "iSubId", "iMainId")
EXPORT int G_GetHelpInfoId(int main, int sub, int32_t* info)
{
	const string* r = find(G_HelpInfoId, {{"iMainId", main}, {"iSubId", sub}});
	if (!r) return 0;
	if (info) *info = geti(tabs[G_HelpInfoId], *r, "iInfoId");
	return 1;
}
GET1(G_GetHelpInfo, G_HelpInfo, "iInfoId")

// wall, rankings
GET2(G_GetSeekWallAddition, G_SeekWallAddition, "iID", "iGrade")
IDS(G_GetAllWallSkillId, G_SeekWallAddition, "iID")
// reward of a rank: the row of the list type with the smallest iTop >= rank
EXPORT int G_GetTopReward(int type, int top, void* o) { return copy(G_TopReward, atleast(G_TopReward, "iType", type, "iTop", top), o); }

// fight team (clan)
GET1(G_GetFightTeamRecruit, G_FightTeamRecruit, "iIndex")
// the highest team grade whose resource count has been reached
EXPORT int G_GetFightTeamResCountGrade(int count)
{
	int g = 0; const Table& t = tabs[G_FightTeamResCount];
	for (const string& r : t.rows) if (geti(t, r, "iResCount") <= count && geti(t, r, "iGrade") > g) g = geti(t, r, "iGrade");
	return g;
}
GET2(G_GetFightTeamUpgrade, G_FightTeamUpgrade, "iTeamGrade", "iType")
GET1(G_GetFightTeamDonate, G_FightTeamDonate, "iIndex")
GET2(G_GetFightTeamDonateEx, G_FightTeamDonate, "iDonateType", "iDonateID")
GET1(G_GetFightTeamBless, G_FightTeamBless, "iBlessID")
GET2(G_GetBlessUpgrade, G_BlessUpgrade, "iBlessID", "iGrade")
GET2(G_GetSummonAttr, G_SummonAttr, "iPeopleNum", "iType")
GET1(G_GetCostRewardGroup, G_CostRewardGroup, "iGroupID")
IDS(G_GetBlessList, G_FightTeamBless, "iBlessID")

// element power (ElmPowerStructs), enchant (EnchantStructs), forge (EquipStructs)
GET1(G_GetElmMarrow, G_ElmMarrow, "iID")
GET1(G_GetElmRubble, G_ElmRubble, "iID")
GET2(G_GetElmUpgrade, G_ElmUpgrade, "iQuality", "iLevel")   // the upgrade rule is the marrow's iRule
GET1(G_GetBattleFlag, G_BattleFlag, "iLevel")
// an element's attribute grows by a tenth of its base value each level above the first
EXPORT float G_CalcElmAttr(int level, float value) { return level > 1 ? value * (1.0f + 0.1f * (level - 1)) : value; }
// an eating element (base exp < 0) adds fighting power by its level
EXPORT float G_CalcExFighting(int baseExp, int level) { return (float)(baseExp < 0 ? -baseExp : baseExp) * level; }
GET2(G_GetEnchantData, G_EnchantData, "iBID", "iIDX")
GET2(G_GetEnchantUpgrade, G_EnchantUpgrade, "iRID", "iGrade")
GET1(G_GetEnchantReward, G_EnchantReward, "iIndex")
GET2(G_GetEquipForge, G_EquipForge, "iLevel", "iAID")
