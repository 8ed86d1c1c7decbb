/*
 * Runs battles end to end. Each test starts the host, loads the Town scene and connects the game
 * to a loopback TCP listener that acts as the game server. Fighting-event messages are built from
 * structs, or parsed from push lines, and sent one at a time; Server.Send steps the engine until
 * the game's own listener reports the message handled, so every assertion after a send sees its
 * effects. The tests then step frames until a result window appears and check unit HP, action
 * states and window contents. Battle state lives in static fields (BattleMain, BattleUnit,
 * MasterData, MasterWnd), and the Game collection stops these tests from running in parallel with
 * other tests in that collection.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

// 战斗：城镇里的 DuplicateMessage 收到服务器发来的双方单位、战斗过程与奖励，收齐后进入战斗场景；
// 战斗按帧一步步播放（开始、施法者、技能、目标、结束），最后弹出结果窗口，返回按钮回到城镇。
[Collection("Game")]
public class BattleTests
{
    const int Pos = 2;                                          // 领主与怪物的站位
    /// <summary>
    /// Slot index of the enemy facing Pos: the right side's slots are numbered after the left
    /// side's Position_maxcount slots, and both Frame and Unit reach the enemy through this offset.
    /// </summary>
    const int RightPos = Pos + (int)CMD_UPG_Hero.ENUM_Hero_Position.Position_maxcount;

    /// <summary>
    /// Acts as the game server on a loopback port. The constructor makes the game connect and
    /// accepts that single connection, Send and Push write fighting-event messages to it, and
    /// Dispose tears down both ends.
    /// </summary>
    class Server : System.IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system choose a free port, which the constructor reads back
        /// from LocalEndpoint.
        /// </summary>
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        CCSocket socket;

        public Server()
        {
            // The listener is started before Connect, so the game's connection has somewhere to
            // land; AcceptSocket then blocks until that connection arrives.
            listener.Start();
            HandleGameNetMessage.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            socket = new CCSocket(listener.AcceptSocket());
            socket.Receive();
        }

        // 发出一条战斗消息，等到游戏收到并处理了它
        public void Send(CMD_GAME sub, byte[] data)
        {
            // The listener is added before the bytes go out, so a message handled in the very next
            // Step is not missed. The loop waits at most 500 steps with about 2 ms between them,
            // and the assertion fails the test if the game never handled the message.
            bool received = false;
            HandleGameNetMessage.AddListener(CMD_GAME.MAIN_G_FIGHTING_EVENT, sub, nm => received = true);
            socket.Send((uint)CMD_GAME.MAIN_G_FIGHTING_EVENT, (uint)sub, data, (uint)data.Length, false);
            for (int i = 0; i < 500 && !received; i++)
            {
                EngineLoop.Step();
                Thread.Sleep(2);
            }
            Assert.True(received);
            // One more step runs after the handler, so state changes that follow the handling get
            // a frame before the caller asserts.
            EngineLoop.Step();
        }

        // 按游戏服务器替身的 push 行发出
        public void Push(string line)
        {
            // Substring(5) drops the leading "push " that the test's filter requires. The rest is
            // tokenized and parsed into a message whose sub code and built body go through Send,
            // so each push also waits until it is handled.
            ReplyFile.Message mes = new ReplyFile().ParseMessage(ReplyFile.Tokenize(line.Substring(5)), 0);
            Send((CMD_GAME)mes.sub, mes.Build());
        }

        public void Dispose()
        {
            // Closes this side first, then logs the game out (skipped when HInstance is null),
            // then stops the listener, so the next test's StartInTown opens a new session.
            socket.Close();
            HandleGameNetMessage.HInstance?.OnLogout();
            listener.Stop();
        }
    }

    /// <summary>
    /// Steps n frames with a 2 ms pause after each one. Unlike StepUntil, it has no stop condition
    /// and sleeps between frames.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.Step();
            Thread.Sleep(2);
        }
    }

    /// <summary>
    /// Checks done before every step, so a condition that is already true costs no step. After max
    /// steps (2000 by default) it gives up without failing, and the caller's next assertion catches
    /// it.
    /// </summary>
    static void StepUntil(System.Func<bool> done, int max = 2000)
    {
        for (int i = 0; i < max && !done(); i++)
            EngineLoop.Step();
    }

    // 宿主程序启动（启动场景载入数据表），进入城镇场景(按 example/Host/scenes.txt 搭)，连上游戏服务器
    static Server StartInTown()
    {
        // Order: the host loads the data tables and runs one frame, player data and gold are set,
        // Town loads, and only then does the game connect to the test server. Battle messages
        // therefore arrive while Town is the loaded scene.
        Host.Start(Host.FindRoot(), StartTests.NewData());
        Host.Frames(1);
        new PlayerData(7);
        // This 1000 starting gold is the base for the duplicate test's check: 1000 plus a 300
        // reward gives 1300.
        TownMain.SetMasterInfo(new CMD_G_MasterData { iGold = 1000 }, false);
        Application.LoadLevel("Town");
        EngineLoop.Step();
        return new Server();
    }

    static CMD_G_MasterInfo Master(string name, int hp)
    {
        // Every array gets its full length (5, or 3 for skills) and all five skill-equip slots are
        // filled. Only index Pos carries HP and MP, so the result is a single lord standing in
        // slot Pos.
        CMD_G_MasterInfo mi = new CMD_G_MasterInfo();
        mi.iHpMax = new int[5];
        mi.iMpMax = new int[5];
        mi.iSkillID = new int[3];
        mi.iArmyID = new int[5];
        mi.iSkillEquip = new EnuipSkillInfo[5];
        for (int i = 0; i < 5; i++)
            mi.iSkillEquip[i] = new EnuipSkillInfo(true);
        mi.iPosition = Pos;
        mi.iOccupation = 1;
        mi.iGrade = 10;
        mi.cNickName = name;
        mi.iHpMax[Pos] = hp;
        mi.iMpMax[Pos] = 50;
        return mi;
    }

    static CMD_G_MonsterInfo Monster(int hp)
    {
        // Same layout as Master, for the enemy side: monster ID 1 with the given HP in slot Pos
        // and zero entries everywhere else.
        CMD_G_MonsterInfo mi = new CMD_G_MonsterInfo();
        mi.iMonsterID = new int[5];
        mi.iMaxHP = new int[5];
        mi.iMaxMP = new int[5];
        mi.iSkillEquip = new EnuipSkillInfo[5];
        for (int i = 0; i < 5; i++)
            mi.iSkillEquip[i] = new EnuipSkillInfo(true);
        mi.iMonsterID[Pos] = 1;
        mi.iMaxHP[Pos] = hp;
        return mi;
    }

    // 一帧：攻击者用技能 101 打一个目标
    static CMD_G_FightingSave Frame(int round, int attacker, int target, CMD_BATTLE.TargetType type, int hp)
    {
        // The arrays are sized by the CMD_BATTLE constants. Only index target is set, marked with
        // type (damage, optionally plus dead) and the HP it loses. Attacker and skill 101 describe
        // who acts in this frame.
        CMD_G_FightingSave save = new CMD_G_FightingSave();
        save.cbStatus = new int[CMD_BATTLE.GAME_PLAYER * CMD_BATTLE.STATUSEX];
        save.iSkillStatusHP = new int[CMD_BATTLE.STATUSEX];
        save.iSkillStatusMP = new int[CMD_BATTLE.STATUSEX];
        save.iReduceHP = new int[CMD_BATTLE.PET_POSTION];
        save.iReduceMP = new int[CMD_BATTLE.PET_POSTION];
        save.cbTarget = new byte[CMD_BATTLE.POST_COUNT];
        save.cbRound = round;
        save.cbAttackUser = (byte)attacker;
        save.cbAction = 101;
        save.cbTarget[target] = (byte)type;
        save.iReduceHP[target] = hp;
        return save;
    }

    static byte[] FightInfo(int winner, params CMD_G_FightingSave[] frames)
    {
        // The message is a CMD_G_FightingInfo head followed by all frames back to back. iLen gives
        // the body's byte count and bCompression 0 leaves it uncompressed. For three frames of F
        // bytes each, iLen is 3F and the result is the head size plus 3F bytes.
        byte[] body = Converter.Structs2Bytes(frames);
        CMD_G_FightingInfo head = new CMD_G_FightingInfo { iLen = body.Length, iWiner = winner, bCompression = 0 };
        byte[] headBytes = Converter.Struct2Bytes(head);
        byte[] data = new byte[headBytes.Length + body.Length];
        headBytes.CopyTo(data, 0);
        body.CopyTo(data, headBytes.Length);
        return data;
    }

    static BattleUnit Unit(int pos)
    {
        // Unit objects are numbered from 1, while slot indexes start at 0: slot Pos = 2 is found
        // as "BattleUnit3".
        return GameObject.Find("BattleUnit" + (pos + 1)).GetComponent<BattleUnit>();
    }

    static CMD_G_FightingSave[] WinningFight()
    {
        // Round 1: the lord deals 150 and the monster answers with 30. Round 2: the lord deals
        // another 150 and kills it. A 500-HP lord therefore ends at 470, the figure several tests
        // assert.
        return new CMD_G_FightingSave[] {
            Frame(1, Pos, RightPos, CMD_BATTLE.TargetType.Damage, 150),
            Frame(1, RightPos, Pos, CMD_BATTLE.TargetType.Damage, 30),
            Frame(2, Pos, RightPos, CMD_BATTLE.TargetType.Damage | CMD_BATTLE.TargetType.Dead, 150),
        };
    }

    /// <summary>
    /// Plays a whole duplicate battle from the push lines. Nothing starts until the fourth push;
    /// after that the test checks, in turn, the action-state trace, the final HP, the win window
    /// with its gold, exp and stars, and the return to Town.
    /// </summary>
    [Fact]
    public void DuplicateBattleWaitsForItsDataPlaysTheRoundsAndEndsOnTheWinWindow()
    {
        using (Server server = StartInTown())
        {
            MasterWnd.Create("WndItem").GetComponent<MasterWnd>().OnButtonExit();   // 用退出按钮关掉的背包战斗回城后不再打开
            // 游戏服务器替身的 push 行(stubs/GameServer/battle.pushes.txt)
            string[] pushes = System.Array.FindAll(File.ReadAllLines(Path.Combine(Host.FindRoot(), "stubs", "GameServer", "battle.pushes.txt")), l => l.StartsWith("push "));
            // Exactly four push lines are expected; the first three are sent here and must not
            // start the battle.
            Assert.Equal(4, pushes.Length);
            for (int i = 0; i < 3; i++)
                server.Push(pushes[i]);
            // 奖励还没到：留在城镇
            Assert.Equal("Town", Application.loadedLevelName);

            // The fourth push completes the data, so by the time Send returns the Battle scene is
            // loaded and the gold has gone from 1000 to 1300.
            server.Push(pushes[3]);
            Assert.Equal("Battle", Application.loadedLevelName);
            Assert.Equal(BattleMain.BattleType.Duplicate, BattleMain.m_BattleType);
            Assert.Equal(1300, TownMain.GetMasterInfo().iGold);

            // 一帧一帧地走过各个步骤
            System.Collections.Generic.List<BattleMain.ActionState> states = new System.Collections.Generic.List<BattleMain.ActionState>();
            StepUntil(() =>
            {
                if (states.Count == 0 || states[states.Count - 1] != BattleMain.GetActionState)
                    states.Add(BattleMain.GetActionState);
                return GameObject.Find("WndBattleResult") != null;
            });
            // The trace must match exactly: three Start-to-End cycles between BattleStart and
            // BattleEnd. An extra, missing or reordered state anywhere fails the test.
            Assert.Equal(new[] {
                BattleMain.ActionState.NULL, BattleMain.ActionState.BattleStart,
                BattleMain.ActionState.Start, BattleMain.ActionState.Caster, BattleMain.ActionState.Skill, BattleMain.ActionState.Target, BattleMain.ActionState.End,
                BattleMain.ActionState.Start, BattleMain.ActionState.Caster, BattleMain.ActionState.Skill, BattleMain.ActionState.Target, BattleMain.ActionState.End,
                BattleMain.ActionState.Start, BattleMain.ActionState.Caster, BattleMain.ActionState.Skill, BattleMain.ActionState.Target, BattleMain.ActionState.End,
                BattleMain.ActionState.BattleEnd }, states.ToArray());

            // The lord ends at 470. The monster died, so the right side's HP rate is 0, while the
            // left keeps 470 of 500, a rate of 0.94 compared to 3 decimal places.
            Assert.Equal(470, Unit(Pos).Hp);
            Assert.True(Unit(RightPos).IsDead);
            Assert.Equal(0f, BattleUnit.m_fRightTotalHpRate);
            Assert.Equal(470f / 500f, BattleUnit.m_fLeftTotalHpRate, 3);

            WndBattleResultNew wnd = GameObject.Find("WndBattleResult").GetComponent<WndBattleResultNew>();
            Assert.True(wnd.m_MobWin.gameObject.activeSelf);
            Assert.False(wnd.m_MobLose.gameObject.activeSelf);
            Assert.Equal("+300", wnd.m_MobWin.m_lbGold.text);
            Assert.Equal("+20", wnd.m_MobWin.m_lbExp.text);
            // 关卡最多 3 星(战斗场景表), 这一战得了 2 星
            Assert.Equal(new[] { "xing_1", "xing_1", "xing_0" }, System.Array.ConvertAll(new[] { 1, 2, 3 }, i => wnd.m_MobWin.m_goStars.transform.Find("Star" + i).GetComponent<UISprite>().spriteName));

            Assert.Equal(MasterData.MasterStatus.STAT_BATTLE, MasterData.Status);
            // DontRequireReceiver lets the click go out without error even if nothing handles
            // OnClick. The following Step gives the scene change a frame before the Town and
            // status checks.
            wnd.m_BtBackToTown.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            EngineLoop.Step();
            Assert.Equal("Town", Application.loadedLevelName);
            Assert.Equal(MasterData.MasterStatus.STAT_TOWN, MasterData.Status);
            Assert.Null(MasterWnd.Wnd);
        }
    }

    /// <summary>
    /// A PvP fight won by the right side: the rival's single frame takes all 100 of the lord's HP.
    /// The result must show the PvP lose page with the reward's 5 gold and the rival's nickname as
    /// the enemy name.
    /// </summary>
    [Fact]
    public void PvpBattleLostShowsThePvpLosePage()
    {
        using (Server server = StartInTown())
        {
            server.Send(CMD_GAME.SUB_G_FIGHTING_MASTER, Converter.Struct2Bytes(Master("Lord", 100)));
            server.Send(CMD_GAME.SUB_G_FIGHTING_RIVAL, Converter.Struct2Bytes(Master("Rival", 500)));
            server.Send(CMD_GAME.SUB_G_FIGHTING_INFO_PVP, FightInfo((int)BattleUnit.WINER.WINER_RIGHT,
                Frame(1, RightPos, Pos, CMD_BATTLE.TargetType.Damage | CMD_BATTLE.TargetType.Dead, 100)));
            CMD_G_PVPFightingReward reward = new CMD_G_PVPFightingReward { iGold = 5, iCurrentExp = 7, iRankExp = 1, iGoods = new int[4], iCount = new int[4] };
            server.Send(CMD_GAME.SUB_G_PVP_FIGHTING_REWARD, Converter.Struct2Bytes(reward));
            // The scene check comes after the reward, the last of the four messages sent.
            Assert.Equal("Battle", Application.loadedLevelName);

            StepUntil(() => GameObject.Find("WndBattleResult") != null);
            WndBattleResultNew wnd = GameObject.Find("WndBattleResult").GetComponent<WndBattleResultNew>();
            Assert.True(wnd.m_PvpLose.gameObject.activeSelf);
            Assert.Equal("+5", wnd.m_PvpLose.m_lbGold.text);
            Assert.Equal("Rival", GameObject.Find("Battle").GetComponent<BattleMain>().m_lbEnemyName.text);
            Assert.True(Unit(Pos).IsDead);
        }
    }

    /// <summary>
    /// Two enemy teams fight in turn. iLen gives the first two teams one frame each and both are
    /// won by the left side, so the first frame kills the 100-HP monster and the second the 200-HP
    /// one.
    /// </summary>
    [Fact]
    public void TeamBattlePlaysEachEnemyTeamInTurn()
    {
        using (Server server = StartInTown())
        {
            FightingTeamPVE team = new FightingTeamPVE();
            team.iLen = new int[] { 1, 1, 0, 0, 0 };
            team.iWiner = new int[] { (int)BattleUnit.WINER.WINER_LEFT, (int)BattleUnit.WINER.WINER_LEFT, 0, 0, 0 };
            team.MasterInfo = new[] { Master("A", 500), Master("B", 500), Master("C", 500) };
            team.MonsterInfo = new[] { Monster(100), Monster(200), Monster(300) };
            // Gives the second team monster ID 2, whose name the test later expects on the enemy
            // label.
            team.MonsterInfo[1].iMonsterID[Pos] = 2;
            server.Send(CMD_GAME.SUB_G_TEAMDUPLICATE_FIGHTING, TeamFighting(team,
                Frame(1, Pos, RightPos, CMD_BATTLE.TargetType.Damage | CMD_BATTLE.TargetType.Dead, 100),
                Frame(1, Pos, RightPos, CMD_BATTLE.TargetType.Damage | CMD_BATTLE.TargetType.Dead, 200)));
            // The team fight alone leaves the game in Town; the team reward that follows loads
            // Battle.
            Assert.Equal("Town", Application.loadedLevelName);
            server.Send(CMD_GAME.SUB_G_TEAMDUPLICATE_REWARD, Converter.Struct2Bytes(new CMD_G_FightingReward { iGold = 9, iGoods = new int[16], iGoodsCount = new int[16] }));
            Assert.Equal("Battle", Application.loadedLevelName);
            Assert.True(BattleMain.m_bMultiplayerBattle);

            // 第一队被打败后第二队上阵
            BattleMain main = GameObject.Find("Battle").GetComponent<BattleMain>();
            // When index 1 is reached, the second team is just starting: the state is BattleStart
            // and its monster still has its full 200 HP, because its frame has not played yet.
            StepUntil(() => BattleMain.m_iCurrentBattleIndex == 1);
            Assert.Equal(BattleMain.ActionState.BattleStart, BattleMain.GetActionState);
            Assert.Equal("巨龙", main.m_lbEnemyName.text);
            Assert.Equal(200, Unit(RightPos).Hp);

            StepUntil(() => GameObject.Find("WndBattleResult") != null);
            Assert.True(Unit(RightPos).IsDead);
            Assert.Equal("+9", GameObject.Find("WndBattleResult").GetComponent<WndBattleResultNew>().m_MobWin.m_lbGold.text);
        }
    }

    /// <summary>
    /// Layout: 4 zero bytes, the team struct, then all frames back to back. With a B-byte struct
    /// and S bytes of frames, the message is 4 + B + S bytes.
    /// </summary>
    static byte[] TeamFighting(FightingTeamPVE team, params CMD_G_FightingSave[] frames)
    {
        byte[] body = Converter.Struct2Bytes(team);
        byte[] saves = Converter.Structs2Bytes(frames);
        byte[] data = new byte[4 + body.Length + saves.Length];     // CMD_TeamFighting: 不压缩
        body.CopyTo(data, 4);
        saves.CopyTo(data, 4 + body.Length);
        return data;
    }

    /// <summary>
    /// A tower fight with one team. The tower battle type hides the end-battle button, and the
    /// reward's star count of 6 must light the sixth star on the win page.
    /// </summary>
    [Fact]
    public void TowerBattleEndsOnTheTowerWinPageWithoutTheEndButton()
    {
        using (Server server = StartInTown())
        {
            FightingTeamPVE team = new FightingTeamPVE();
            team.iLen = new int[] { 1, 0, 0, 0, 0 };
            team.iWiner = new int[] { (int)BattleUnit.WINER.WINER_LEFT, 0, 0, 0, 0 };
            team.MasterInfo = new[] { Master("Lord", 500), Master("", 0), Master("", 0) };
            team.MonsterInfo = new[] { Monster(100), Monster(0), Monster(0) };
            server.Send(CMD_GAME.SUB_G_TOWER_CP_PASS_PVE, TeamFighting(team,
                Frame(1, Pos, RightPos, CMD_BATTLE.TargetType.Damage | CMD_BATTLE.TargetType.Dead, 100)));
            Assert.Equal("Town", Application.loadedLevelName);
            server.Send(CMD_GAME.SUB_G_FIGHTING_REWARD, Converter.Struct2Bytes(new CMD_G_FightingReward { iGold = 4, iStarCount = 6, iGoods = new int[16], iGoodsCount = new int[16] }));
            Assert.Equal("Battle", Application.loadedLevelName);
            Assert.Equal(BattleMain.BattleType.TowerPVE, BattleMain.m_BattleType);
            Assert.False(GameObject.Find("Battle").GetComponent<BattleMain>().m_goEndBattleButton.activeSelf);

            StepUntil(() => GameObject.Find("WndBattleResult") != null);
            WndBattleResultNew wnd = GameObject.Find("WndBattleResult").GetComponent<WndBattleResultNew>();
            Assert.True(wnd.m_MobWin.gameObject.activeSelf);
            Assert.Equal("xing_1", wnd.m_MobWin.m_goStars.transform.FindChild("Star6").GetComponent<UISprite>().spriteName);
        }
    }

    /// <summary>
    /// A clan time-boss fight needs no reward message: Battle loads as soon as the fight arrives.
    /// The boss kills the 100-HP lord, the clan boss result window appears, and its back button
    /// opens the window named in MasterWnd.lastWindow once.
    /// </summary>
    [Fact]
    public void ClanTimeBossBattleStartsAtOnceAndEndsOnTheClanBossResult()
    {
        using (Server server = StartInTown())
        {
            FightingTeamPVE team = new FightingTeamPVE();
            team.iLen = new int[] { 1, 0, 0, 0, 0 };
            team.iWiner = new int[] { (int)BattleUnit.WINER.WINER_RIGHT, 0, 0, 0, 0 };
            team.MasterInfo = new[] { Master("Lord", 100), Master("", 0), Master("", 0) };
            team.MonsterInfo = new[] { Monster(3000), Monster(0), Monster(0) };
            // 城镇的 MasterMessage 上的 FightingEventParser 收到战斗就进入
            server.Send(CMD_GAME.SUB_G_FT_TIME_BOSS, TeamFighting(team,
                Frame(1, RightPos, Pos, CMD_BATTLE.TargetType.Damage | CMD_BATTLE.TargetType.Dead, 100)));
            Assert.Equal("Battle", Application.loadedLevelName);
            Assert.Equal(BattleMain.BattleType.TeamBossPVE, BattleMain.m_BattleType);
            Assert.Equal(MasterData.MasterStatus.STAT_BATTLE, MasterData.Status);

            StepUntil(() => GameObject.Find("WndClanBossResult") != null);
            Assert.True(Unit(Pos).IsDead);
            // 出击的战果记下的窗口(ClanEventParser): 回城后打开一次
            MasterWnd.lastWindow = "WndClanTimeBossBattle";
            GameObject.Find("WndClanBossResult").GetComponent<WndClanBossResult>().m_BtBackToTown.SendMessage("OnClick");
            EngineLoop.Step();
            // Back in Town, the saved window name has opened ClanWndTimeBoss and has been cleared
            // to the empty string, so the window will not open again.
            Assert.True(MasterWnd.Wnd is ClanWndTimeBoss);
            Assert.Equal(string.Empty, MasterWnd.lastWindow);
        }
    }

    /// <summary>
    /// Watching a recorded PvP fight loads Battle on the fight info alone and shows the end button.
    /// UserEndBattle then goes straight to the result window and BattleEnd.
    /// </summary>
    [Fact]
    public void WatchingAPvpRecordNeedsNoRewardAndCanBeEnded()
    {
        using (Server server = StartInTown())
        {
            server.Send(CMD_GAME.SUB_G_FIGHTING_MASTER, Converter.Struct2Bytes(Master("Lord", 500)));
            server.Send(CMD_GAME.SUB_G_FIGHTING_RIVAL, Converter.Struct2Bytes(Master("Rival", 500)));
            server.Send(CMD_GAME.SUB_G_FIGHTING_INFO_PVPLOOK, FightInfo((int)BattleUnit.WINER.WINER_LEFT, WinningFight()));
            Assert.Equal("Battle", Application.loadedLevelName);
            Assert.Equal(BattleMain.BattleType.Watch, BattleMain.m_BattleType);
            BattleMain main = GameObject.Find("Battle").GetComponent<BattleMain>();
            Assert.True(main.m_goEndBattleButton.activeSelf);

            // No Step follows this call, so ending the battle must take effect inside the call for
            // the next two checks to pass.
            main.UserEndBattle();
            Assert.NotNull(GameObject.Find("WndBattleResult"));
            Assert.Equal(BattleMain.ActionState.BattleEnd, BattleMain.GetActionState);
        }
    }

    /// <summary>
    /// The opening-scene battle needs no server message: the type and single-player flag are set
    /// directly and the scene is loaded. Its scripted data holds three frames against a 300-HP
    /// enemy and ends with the lord at 470 and the enemy dead, the same figures as WinningFight.
    /// </summary>
    [Fact]
    public void OpeningSceneBattlePlaysItsScript()
    {
        using (Server server = StartInTown())
        {
            // 开场剧情结束时（OpeningStory）进入剧情战斗
            BattleMain.m_BattleType = BattleMain.BattleType.Scene;
            BattleMain.m_bMultiplayerBattle = false;
            Loading.LoadLevel("Battle");
            // Two frames with sleeps let the scene load and set up its units before the fight data
            // and enemy HP are checked.
            Frames(2);
            Assert.Equal(3, BattleMultiplayer.m_FightData.Length);
            Assert.Equal(300, Unit(RightPos).Hp);

            StepUntil(() => BattleMain.GetActionState == BattleMain.ActionState.BattleEnd);
            Assert.Equal(470, Unit(Pos).Hp);
            Assert.True(Unit(RightPos).IsDead);
            Assert.Equal("哥布林", GameObject.Find("Battle").GetComponent<BattleMain>().m_lbEnemyName.text);
        }
    }

    /// <summary>
    /// An error message discards the master and monster already received, so the fight info and
    /// reward that follow cannot start the battle on their own.
    /// </summary>
    [Fact]
    public void FightingErrorDropsTheDataReceivedSoFar()
    {
        using (Server server = StartInTown())
        {
            server.Send(CMD_GAME.SUB_G_FIGHTING_MASTER, Converter.Struct2Bytes(Master("Lord", 500)));
            server.Send(CMD_GAME.SUB_G_MOSTER_INFO, Converter.Struct2Bytes(Monster(300)));
            // The error message carries no body.
            server.Send(CMD_GAME.SUB_G_FIGHTING_ERROR, new byte[0]);
            server.Send(CMD_GAME.SUB_G_FIGHTING_INFO_PVE, FightInfo((int)BattleUnit.WINER.WINER_LEFT, WinningFight()));
            server.Send(CMD_GAME.SUB_G_FIGHTING_REWARD, Converter.Struct2Bytes(new CMD_G_FightingReward()));
            // 双方单位在错误前到的，已被丢掉：数据不全，不进战斗
            Assert.Equal("Town", Application.loadedLevelName);
            // IsBattleDataFull still reports false even though fight info and reward have both
            // arrived.
            Assert.False(BattleMain.IsBattleDataFull());
        }
    }
}
