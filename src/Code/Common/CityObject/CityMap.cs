/*
 * Builds the town grid once in Awake and serves it through static methods. These use the live
 * instance and return null, a zero vector, -1 or false when there is none. Each of the 11×15 cells
 * gets an empty child Transform named by its node ID. Buildings from BuildingDefine.m_InitList
 * take every other cell on odd rows and columns. Two lookups link node IDs to cell indexes (y *
 * MAP_WIDTH + x), and FindPath converts IDs to cells, runs A* and maps the cells back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 城镇地图: 格子地图, 每个格子是一个节点(Transform).
/// 建筑占的格子用建筑ID作节点ID, 其余空格子的ID为 BOX_ID_BASE + y * MAP_WIDTH + x.
/// 工人在节点之间按 A* (AStartFindPath) 找的路走.
/// </summary>
public class CityMap : MonoBehaviour
{
	public const int MAP_WIDTH = 11;
	public const int MAP_HEIGHT = 15;
	public const int BOX_ID_BASE = 1000;
	public const float BOX_WIDTH = 100;
	public const float BOX_HEIGHT = 50;
	public const float Z_PER_Y = 0.01f;

	private static CityMap m_instance;

	//节点ID -> 节点
	private Dictionary<int, Transform> m_nodes = new Dictionary<int, Transform>();
	//节点ID -> 格子
	private Dictionary<int, int> m_nodeBox = new Dictionary<int, int>();
	//格子 -> 节点ID
	private int[,] m_boxNode = new int[MAP_WIDTH, MAP_HEIGHT];
	//可走为 AStartFindPath.CAN_MOVE
	private int[,] m_mapInfo = new int[MAP_WIDTH, MAP_HEIGHT];

	private Transform m_tranNodes;

	void Awake()
	{
		m_instance = this;
		InitMap();
	}

	void OnDestroy()
	{
		if (m_instance == this)
		{
			m_instance = null;
		}
	}

	/// <summary>
	/// 建立格子: 建筑依次放在奇数格上, 其余为空格子
	/// </summary>
	void InitMap()
	{
		m_tranNodes = new GameObject("MapNodes").transform;
		m_tranNodes.parent = transform;
		m_tranNodes.localPosition = Vector3.zero;

		for (int x = 0; x < MAP_WIDTH; ++x)
		{
			for (int y = 0; y < MAP_HEIGHT; ++y)
			{
				// A cell's ID is BOX_ID_BASE plus its cell index, so (3,2) gives 1000 + 2*11 + 3 =
				// 1025.
				m_boxNode[x, y] = BOX_ID_BASE + y * MAP_WIDTH + x;
				// Every cell starts walkable, building cells included; nothing in this class
				// changes that.
				m_mapInfo[x, y] = AStartFindPath.CAN_MOVE;
			}
		}

		int iIndex = 0;
		int iPerRow = MAP_WIDTH / 2;
		foreach (int iBuildingID in BuildingDefine.m_InitList)
		{
			// Five buildings fit per row: index 0 goes to (1,1), 4 to (9,1) and 5 to (1,3). Index
			// 35 gives y = 15, so at most 35 buildings get a cell.
			int x = 1 + (iIndex % iPerRow) * 2;
			int y = 1 + (iIndex / iPerRow) * 2;
			if (y >= MAP_HEIGHT)
			{
				break;
			}
			m_boxNode[x, y] = iBuildingID;
			++iIndex;
		}

		for (int x = 0; x < MAP_WIDTH; ++x)
		{
			for (int y = 0; y < MAP_HEIGHT; ++y)
			{
				int iNodeID = m_boxNode[x, y];
				Transform node = new GameObject(iNodeID.ToString()).transform;
				node.parent = m_tranNodes;
				// Cell (5,7) sits at the origin and (0,0) at (-500, -350), with z set by AdjustZ.
				node.localPosition = AdjustZ(new Vector3((x - MAP_WIDTH / 2) * BOX_WIDTH, (y - MAP_HEIGHT / 2) * BOX_HEIGHT, 0));
				m_nodes[iNodeID] = node;
				m_nodeBox[iNodeID] = y * MAP_WIDTH + x;
			}
		}
	}

	/// <summary>
	/// 按 y 调整 z, 下面的物体挡住上面的
	/// </summary>
	public static Vector3 AdjustZ(Vector3 pos)
	{
		pos.z = pos.y * Z_PER_Y;
		return pos;
	}

	public static Transform GetNodeByID(int iMapID)
	{
		Transform node = null;
		if (m_instance != null)
		{
			m_instance.m_nodes.TryGetValue(iMapID, out node);
		}
		return node;
	}

	public static Vector3 GetPositon(int iMapID)
	{
		Transform node = GetNodeByID(iMapID);
		return node == null ? Vector3.zero : node.localPosition;
	}

	public static bool IsBuildingNode(int iMapID)
	{
		// Building IDs must be below BOX_ID_BASE; an ID of 1000 or more would be treated as an
		// empty cell.
		return iMapID < BOX_ID_BASE;
	}

	/// <summary>
	/// 随机一个可走的空格子, 没有时返回 -1
	/// </summary>
	public static int RandEmptyBoxID()
	{
		if (m_instance == null)
		{
			return -1;
		}
		List<int> boxes = new List<int>();
		for (int x = 0; x < MAP_WIDTH; ++x)
		{
			for (int y = 0; y < MAP_HEIGHT; ++y)
			{
				if (m_instance.m_mapInfo[x, y] == AStartFindPath.CAN_MOVE && !IsBuildingNode(m_instance.m_boxNode[x, y]))
				{
					boxes.Add(m_instance.m_boxNode[x, y]);
				}
			}
		}
		if (boxes.Count == 0)
		{
			return -1;
		}
		return boxes[Random.Range(0, boxes.Count)];
	}

	/// <summary>
	/// 从一个节点到另一个节点的路(节点ID, 不含起点); 走不到时返回 false
	/// </summary>
	public static bool FindPath(int iFromID, int iToID, List<int> path)
	{
		path.Clear();
		int iFrom, iTo;
		if (m_instance == null || !m_instance.m_nodeBox.TryGetValue(iFromID, out iFrom) || !m_instance.m_nodeBox.TryGetValue(iToID, out iTo))
		{
			return false;
		}
		List<NodeC> nodes = new List<NodeC>();
		if (!AStartFindPath.FindPath(m_instance.m_mapInfo, MAP_WIDTH, MAP_HEIGHT,
		                             iFrom % MAP_WIDTH, iFrom / MAP_WIDTH, iTo % MAP_WIDTH, iTo / MAP_WIDTH, nodes))
		{
			return false;
		}
		//nodes 从终点到起点
		for (int i = nodes.Count - 2; i >= 0; --i)
		{
			path.Add(m_instance.m_boxNode[nodes[i].iX, nodes[i].iY]);
		}
		return true;
	}
}
