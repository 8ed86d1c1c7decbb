/*
 * Collects stateless UI helpers: button message registration, Unix-second time conversion and
 * formatting, number and colour text, sprite sizing, collider and button enabling, one-per-parent
 * effect objects, and cost/reward groups read from the config tables. The time helpers share
 * Epoch, and CalcTotalSeconds is the base that GetLeftTime and TimeFromNow compare against. The
 * cost helpers all start from PickCostReward, which splits a group into resource and item entries.
 */
using UnityEngine;
using System;

/// <summary>
/// 全局通用方法
/// </summary>
public class GlobalMethod
{
    /// <summary>
    /// 给按钮注册消息：触发时向target发送functionName
    /// </summary>
    public static void RegistObjectMessage(GameObject button, GameObject target, string functionName,
        UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick, bool includeChildren = false)
    {
        // 同一按钮再注册同一消息时不再加一个(否则一次点击发两次)
        foreach (UIButtonMessage old in button.GetComponents<UIButtonMessage>())
            if (old.target == target && old.functionName == functionName && old.trigger == trigger)
                return;
        // Each registration adds its own UIButtonMessage component, so one button can forward to
        // several targets or functions.
        UIButtonMessage msg = button.AddComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = functionName;
        msg.trigger = trigger;
        msg.includeChildren = includeChildren;
    }

    /// <summary>是否在名字前显示ID(调试用)</summary>
    public static bool bShowID = false;

    /// <summary>
    /// This is the Unix epoch in UTC, and every timestamp in this class counts seconds from it.
    /// </summary>
    static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>调试用: 显示"[id]"</summary>
    public static string getIDStr(int id)
    {
        return bShowID ? "[" + id + "]" : string.Empty;
    }

    /// <summary>打印一组值</summary>
    public static void Debug(object[] values)
    {
        // A null array prints "null", and null elements print "null" in their place. For example,
        // {1, null, "a"} logs "1,null,a".
        UnityEngine.Debug.Log(values == null ? "null" : string.Join(",", Array.ConvertAll(values, v => v == null ? "null" : v.ToString())));
    }

    /// <summary>时间戳(从1970-01-01 UTC起的秒数)</summary>
    public static long CalcTotalSeconds(DateTime time)
    {
        // Converts to UTC first, so a local DateTime.Now and the UTC time of the same instant give
        // the same timestamp. The cast drops fractional seconds.
        return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
    }

    /// <summary>两个32位数合成一个64位键</summary>
    public static long CombineInt32(int high, int low)
    {
        // Casting low to uint stops sign extension. High 1 and low -1 give 0x00000001FFFFFFFF
        // rather than -1 with every high bit set.
        return ((long)high << 32) | (uint)low;
    }

    public static int RoundToInt(float f)
    {
        return Mathf.RoundToInt(f);
    }

    /// <summary>秒数 -> "hh:mm:ss"</summary>
    public static string TimeToString(long seconds)
    {
        // Negative spans show as 00:00:00. 3725 gives "01:02:05", and hours are not capped, so
        // 90000 gives "25:00:00".
        if (seconds < 0) seconds = 0;
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>到时间戳 endTime 的剩余时间 "hh:mm:ss"</summary>
    public static string GetLeftTime(long endTime)
    {
        // End times already in the past go through the negative clamp and show 00:00:00.
        return TimeToString(endTime - CalcTotalSeconds(DateTime.Now));
    }

    /// <summary>时间戳 -> 本地日期时间文字</summary>
    public static string TotalSecondsToDateString(long seconds)
    {
        return Epoch.AddSeconds(seconds).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
    }

    /// <summary>时间戳离现在多久("x天前", "x小时前", "x分钟前", "刚刚")</summary>
    public static string TimeFromNow(long seconds)
    {
        // Picks the largest unit the elapsed seconds reach, using whole-number division. 7200 uses
        // "{0}小时前" with 2, while 59 or a future time gives "刚刚".
        long d = CalcTotalSeconds(DateTime.Now) - seconds;
        if (d >= 86400) return UILabelEx.Format("{0}天前", d / 86400);
        if (d >= 3600) return UILabelEx.Format("{0}小时前", d / 3600);
        if (d >= 60) return UILabelEx.Format("{0}分钟前", d / 60);
        return UILabelEx.Get("刚刚");
    }

    /// <summary>数值: 万以上显示"x万"</summary>
    public static string FormatValue(long value)
    {
        // Switches to ten-thousand units only from 100000 upward and truncates. 123456 gives 12
        // plus the unit word, 99999 stays "99999", and -150000 gives -15.
        if (Math.Abs(value) >= 100000)
            return (value / 10000) + UILabelEx.Get("万");
        return value.ToString();
    }

    /// <summary>花费的钻石文字</summary>
    public static string CalcCostString(int cost)
    {
        // Negative costs are shown by their magnitude.
        return Math.Abs(cost) + UILabelEx.Get("钻石");
    }

    public static string CalcCostStringColor(int cost, string color)
    {
        return color + CalcCostString(cost) + "[-]";
    }

    /// <summary>给字符串加颜色: color 为 "rrggbb" 或 "[rrggbb]"</summary>
    public static string SetStringColor(string str, string color)
    {
        // Brackets are added only when missing, so "ff0000" and "[ff0000]" give the same tag.
        if (!color.StartsWith("[")) color = "[" + color + "]";
        return color + str + "[-]";
    }

    public static string SetStringColor(string str, int r, int g, int b, int a = 255)
    {
        // Each channel is masked to its low byte and written as two hex digits, so (255, 128, 0)
        // gives "[ff8000]".
        return string.Format("[{0:x2}{1:x2}{2:x2}]", r & 0xFF, g & 0xFF, b & 0xFF) + str + "[-]";
    }

    /// <summary>第一个字</summary>
    public static string GetFirstChar(string str)
    {
        str = Converter.RealTrim(str);
        return string.IsNullOrEmpty(str) ? string.Empty : str.Substring(0, 1);
    }

    /// <summary>截取前 count 个宽度(中文算2), 超出时加"..."</summary>
    public static string CutHanString(string str, int count)
    {
        if (string.IsNullOrEmpty(str) || ToolString.CalcStringCount(str) <= count)
            return str;
        int n = 0, i = 0;
        for (; i < str.Length; ++i)
        {
            // Characters above 0x7F count as width 2. Once the early check passes, "ab中文" with
            // count 4 reaches widths 1, 2, 4 and then 6 at index 3, so the result is "ab中...".
            n += str[i] > 0x7F ? 2 : 1;
            if (n > count) break;
        }
        return str.Substring(0, i) + "...";
    }

    /// <summary>销毁全部子物体</summary>
    public static void DestroyChildren(Transform t)
    {
        // Unity's Destroy takes effect later in the frame, so destroying children while
        // enumerating the transform does not skip any of them.
        foreach (Transform child in t)
            UnityEngine.Object.Destroy(child.gameObject);
    }

    /// <summary>图标按比例缩放到不超过 w x h(bKeepRatio 为 false 时直接设为 w x h)</summary>
    public static void AdjustIconSize(UISprite sp, int w, int h, bool bKeepRatio = true)
    {
        if (sp == null) return;
        Vector3 s = sp.transform.localScale;
        // When the ratio is not kept, or the current scale is not positive and cannot give a
        // ratio, the scale is set straight to w x h.
        if (!bKeepRatio || s.x <= 0 || s.y <= 0)
        {
            sp.transform.localScale = new Vector3(w, h, 1);
            return;
        }
        // Uses the tighter of the two ratios. Fitting scale (100, 50) into 40 x 40 gives r = 0.4
        // and a scale of (40, 20).
        float r = Mathf.Min(w / s.x, h / s.y);
        sp.transform.localScale = new Vector3(s.x * r, s.y * r, 1);
    }

    /// <summary>按宽或高(为0的一边按比例)缩放精灵</summary>
    public static void ScaleSprite(UISprite sp, float w, float h)
    {
        if (sp == null) return;
        Vector3 s = sp.transform.localScale;
        // If both sizes are positive they are set directly. If only one is positive, the aspect
        // ratio is kept, so w 30 with scale (60, 40) gives (30, 20). If neither is positive, the
        // scale is left unchanged.
        if (w > 0 && h > 0) s = new Vector3(w, h, 1);
        else if (w > 0 && s.x > 0) s = new Vector3(w, s.y * w / s.x, 1);
        else if (h > 0 && s.y > 0) s = new Vector3(s.x * h / s.y, h, 1);
        sp.transform.localScale = s;
    }

    /// <summary>打开/关闭碰撞体(点击); bGray 为 true 时同时变灰/恢复</summary>
    public static void SetColliderEnable(GameObject go, bool bEnable, bool bGray = false, uint color = 0xFFFFFFFF)
    {
        if (go == null) return;
        foreach (Collider c in go.GetComponentsInChildren<Collider>(true))
            c.enabled = bEnable;
        // Colours are packed as 0xRRGGBBAA. Enabling with the default 0xFFFFFFFF restores white,
        // and disabling always paints grey.
        if (bGray)
            SetGameObjectColor(go, bEnable ? new Color(((color >> 24) & 0xFF) / 255f, ((color >> 16) & 0xFF) / 255f, ((color >> 8) & 0xFF) / 255f, (color & 0xFF) / 255f) : Color.grey);
    }

    /// <summary>设置物体下全部控件的颜色</summary>
    public static void SetGameObjectColor(GameObject go, Color color)
    {
        if (go == null) return;
        // Includes inactive children, so hidden widgets are recoloured too.
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            w.color = color;
    }

    public static void SetImageButtonEnable(UIImageButton btn, bool bEnable)
    {
        if (btn == null) return;
        SetColliderEnable(btn.gameObject, bEnable);
        btn.enabled = bEnable;
        // The visible sprite is swapped only when a target exists and the matching sprite name is
        // set. Otherwise the current sprite stays.
        if (btn.target != null && !string.IsNullOrEmpty(btn.disabledSprite) && !bEnable)
            btn.target.spriteName = btn.disabledSprite;
        else if (btn.target != null && bEnable && !string.IsNullOrEmpty(btn.normalSprite))
            btn.target.spriteName = btn.normalSprite;
    }

    public static void SetImageButtonSkin(UIImageButton btn, string normal, string hover, string pressed)
    {
        if (btn == null) return;
        btn.normalSprite = normal;
        btn.hoverSprite = hover;
        btn.pressedSprite = pressed;
        // Shows the new normal sprite at once instead of waiting for the next hover or press.
        if (btn.target != null)
            btn.target.spriteName = normal;
    }

    /// <summary>在 parent 下加一个特效(预制 path), 名为 name(默认"_EffectAnimation")</summary>
    public static GameObject CreateEffectAnimation(GameObject parent, string path, string prefix = "", bool bLoop = false, float scale = 1f, string name = "_EffectAnimation")
    {
        if (parent == null || string.IsNullOrEmpty(path)) return null;
        // Removes any existing child with the same name first, so each parent holds one effect per
        // name. Non-looping effects are destroyed after 2 seconds.
        DeleteEffectAnimation(parent, name);
        GameObject go = AssetBundleLoader.AddChild(parent, path);
        if (go == null) return null;
        go.name = name;
        go.transform.localScale = go.transform.localScale * scale;
        if (!bLoop) UnityEngine.Object.Destroy(go, 2f);
        return go;
    }

    public static GameObject CreateEffectAnimation(GameObject parent, string path, string prefix, Vector3 pos, int layer, bool bLoop)
    {
        GameObject go = CreateEffectAnimation(parent, path, prefix, bLoop, 1f, "_EffectAnimation");
        if (go != null)
        {
            // Position and layer are set only on the root object, after it is created.
            go.transform.localPosition = pos;
            go.layer = layer;
        }
        return go;
    }

    /// <summary>删掉 parent 下由 CreateEffectAnimation 加的特效</summary>
    public static void DeleteEffectAnimation(GameObject parent, string name = "_EffectAnimation")
    {
        if (parent == null) return;
        Transform t = parent.transform.Find(name);
        if (t != null) UnityEngine.Object.Destroy(t.gameObject);
    }

    /// <summary>
    /// 消耗奖励组：资源放进 listRes，物品放进 listItem
    /// </summary>
    public static void PickCostReward(int iGroupID, System.Collections.Generic.List<G_Resource> listRes, System.Collections.Generic.List<G_Resource> listItem)
    {
        G_CostRewardGroup group = FightTeamStructs.GetCostRewardGroup(iGroupID);
        // Zero IDs mark empty table entries and are skipped. The lists are appended to, not
        // cleared.
        if (group.res != null)
            foreach (TeamResoure r in group.res)
                if (r.iID != 0) listRes.Add(new G_Resource { iID = r.iID, iCount = r.iNum });
        if (group.item != null)
            foreach (TeamItem it in group.item)
                if (it.iID != 0) listItem.Add(new G_Resource { iID = it.iID, iCount = it.iNum });
    }

    /// <summary>
    /// 消耗组里缺的资源和物品，缺时(showTip)提示；够时返回true
    /// </summary>
    public static bool CalcLackResource(int iGroupID, bool showTip = true)
    {
        System.Collections.Generic.List<G_Resource> listRes = new System.Collections.Generic.List<G_Resource>();
        System.Collections.Generic.List<G_Resource> listItem = new System.Collections.Generic.List<G_Resource>();
        PickCostReward(iGroupID, listRes, listItem);
        System.Collections.Generic.List<LackRes> costs = new System.Collections.Generic.List<LackRes>();
        // Amounts are passed as absolute values, so the sign in the table does not matter.
        // Resources are listed before items.
        foreach (G_Resource r in listRes) costs.Add(new LackRes((int)GuideLack.ELackType.ELT_RES, r.iID, Math.Abs(r.iCount)));
        foreach (G_Resource r in listItem) costs.Add(new LackRes((int)GuideLack.ELackType.ELT_ITEM, r.iID, Math.Abs(r.iCount)));
        LackRes[] reses = costs.ToArray();
        return MasterData.CalcLackResource(ref reses, showTip);
    }

    /// <summary>属性奖励(G_AttributesReward)的文字, 如 "攻击力+10 防御力+5"</summary>
    public static string CalcAttrReward(int iRewardID)
    {
        G_AttributesReward reward = new G_AttributesReward();
        // A zero return from the table lookup means there is no reward, and the method returns an
        // empty string.
        if (ScriptInfo.G_GetAttributesReward(iRewardID, ref reward) == 0)
            return string.Empty;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        int[] types = { reward.iResType1, reward.iResType2, reward.iResType3, reward.iResType4 };
        float[] values = { reward.fResNum1, reward.fResNum2, reward.fResNum3, reward.fResNum4 };
        for (int i = 0; i < types.Length; i++)
        {
            string name;
            // Reads up to four type/value pairs. Types that are 0 or missing from
            // GWord.dictAttrType are skipped, and the rest are joined with single spaces.
            if (types[i] != 0 && GWord.dictAttrType.TryGetValue(types[i], out name))
                sb.Append(sb.Length > 0 ? " " : string.Empty).Append(UILabelEx.Get(name)).Append("+").Append(values[i]);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 把消耗奖励组显示在一排图标上，多余的图标隐藏
    /// </summary>
    public static void CostRewardToIconValue(int iGroupID, IconValue[] icons, string x)
    {
        System.Collections.Generic.List<G_Resource> listRes = new System.Collections.Generic.List<G_Resource>();
        System.Collections.Generic.List<G_Resource> listItem = new System.Collections.Generic.List<G_Resource>();
        PickCostReward(iGroupID, listRes, listItem);
        // Fills the icons in order, resources first and then items, and stops when the icons run
        // out. With 2 resources, 3 items and 4 icons, the last item is not shown. With 1 resource
        // and 4 icons, icons 1 to 3 are hidden.
        int i = 0;
        foreach (G_Resource r in listRes)
        {
            if (i >= icons.Length) break;
            icons[i].gameObject.SetActive(true);
            icons[i++].Init(GuideLack.ELackType.ELT_RES, r.iID, Math.Abs(r.iCount), x);
        }
        foreach (G_Resource r in listItem)
        {
            if (i >= icons.Length) break;
            icons[i].gameObject.SetActive(true);
            icons[i++].Init(GuideLack.ELackType.ELT_ITEM, r.iID, Math.Abs(r.iCount), x);
        }
        for (; i < icons.Length; i++)
            icons[i].gameObject.SetActive(false);
    }
}
