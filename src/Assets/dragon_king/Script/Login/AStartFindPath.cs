/*
 * Finds a four-directional grid path with A*. FindPath checks the endpoints, then keeps taking the
 * lowest-F node from an open list and expanding its up, down, left and right neighbours. CheckNext
 * gives each neighbour a cost one above its parent. CaculateNode scores it with the Manhattan
 * distance to the goal, and SortInset keeps the list ordered by F. Visited cells are kept as
 * integer keys in a history list. GetPath fills the caller's list by following parent links from
 * the goal back to the start.
 */
using System.Collections.Generic;

public class NodeC
{
    public int iX;
    public int iY;
    public int iG;
    public int iH;
    public int iF;
    public NodeC parent;
}

public class AStartFindPath
{
    public int[,] m_mapInfo = new int[10, 10];
    public const int CAN_MOVE = 1;

    /// <summary>
    /// H is the Manhattan distance to the goal. For node (2,3) and goal (5,1), H = 3 + 2 = 5, and
    /// with G = 4 the node gets F = 9.
    /// </summary>
    static void CaculateNode(ref NodeC node, int iEndX, int iEndY)
    {
        node.iH = 0;
        node.iH += (node.iX) > iEndX ? (node.iX - iEndX) : (iEndX - node.iX);
        node.iH += (node.iY) > iEndY ? (node.iY - iEndY) : (iEndY - node.iY);

        node.iF = node.iG + node.iH;
    }

    public static bool FindPath(int[,] map, int iLenX, int iLenY,
                         int iStartX, int iStartY, int iEndX, int iEndY, List<NodeC> list)
    {
        // Coordinates at or beyond iLenX or iLenY fail. The start and end cells only need to be
        // nonzero, while neighbours must equal CAN_MOVE exactly.
        if (iStartX >= iLenX || iStartY >= iLenY) return false;
        if (iEndX >= iLenX || iEndY >= iLenY) return false;
        if (map[iStartX, iStartY] == 0) return false;
        if (map[iEndX, iEndY] == 0) return false;

        NodeC startNode = new NodeC();
        startNode.iX = iStartX;
        startNode.iY = iStartY;
        startNode.iG = 0;
        startNode.parent = null;
        CaculateNode(ref startNode, iEndX, iEndY);

        List<NodeC> openList = new List<NodeC>();
        List<int> history = new List<int>();
        openList.Add(startNode);

        //beginSearch
        while (true)
        {
            if (openList.Count == 0)
            {
                return false;
            }
            NodeC curNode = openList[0];
            openList.RemoveAt(0);

            // The goal test runs when a node is taken from the open list, not when it is
            // generated, so the node returned is the first goal entry in F order.
            if (curNode.iX == iEndX && curNode.iY == iEndY)
            {
                GetPath(curNode, list);
                return true;
            }
            // A cell can be in the open list more than once. Keys are y * iLenX + x, so with iLenX
            // 10 the cell (3,2) gives 23. Any later copy of an already visited cell is dropped
            // here.
            if (history.Contains(curNode.iY * iLenX + curNode.iX)) continue;
            history.Add(curNode.iY * iLenX + curNode.iX);
            int iX = curNode.iX;
            int iY = curNode.iY - 1;

            //上1
            if (iY >= 0 && map[iX, iY] == AStartFindPath.CAN_MOVE
               && !(history.Contains(iY * iLenX + iX)))
            {
                CheckNext(curNode, iX, iY, iEndX, iEndY, openList);
            }

            //下1
            iX = curNode.iX;
            iY = curNode.iY + 1;
            if (iY < iLenY && map[iX, iY] == AStartFindPath.CAN_MOVE
               && !(history.Contains(iY * iLenX + iX)))
            {
                CheckNext(curNode, iX, iY, iEndX, iEndY, openList);
            }

            //左1
            iX = curNode.iX - 1;
            iY = curNode.iY;
            if (iX >= 0 && map[iX, iY] == AStartFindPath.CAN_MOVE
               && !(history.Contains(iY * iLenX + iX)))
            {
                CheckNext(curNode, iX, iY, iEndX, iEndY, openList);
            }


            //右1
            iX = curNode.iX + 1;
            iY = curNode.iY;
            if (iX < iLenX && map[iX, iY] == AStartFindPath.CAN_MOVE
               && !(history.Contains(iY * iLenX + iX)))
            {
                CheckNext(curNode, iX, iY, iEndX, iEndY, openList);

            }
        }
    }
    private static void CheckNext(NodeC curNode, int iX, int iY, int iEndX, int iEndY, List<NodeC> openList)
    {
        NodeC aroundNode = new NodeC();
        aroundNode.iG = curNode.iG + 1;
        aroundNode.iX = iX;
        aroundNode.iY = iY;
        aroundNode.parent = curNode;
        CaculateNode(ref aroundNode, iEndX, iEndY);
        SortInset(openList, aroundNode);
    }
    private static void GetPath(NodeC endNode, List<NodeC> list)
    {
        if (list == null)
        {
            list = new List<NodeC>();
        }
        list.Clear();

        NodeC curNode = endNode;
        while (curNode != null)
        {
            list.Add(curNode);
            curNode = curNode.parent;
        }
    }

    /// <summary>
    /// Inserts before the first node with a strictly larger F, so equal F values keep their arrival
    /// order. Into F values [3,5,5,7] a new 5 goes at index 3; if no F is larger, the node is
    /// appended.
    /// </summary>
    private static void SortInset(List<NodeC> list, NodeC node)
    {
        int iNodeCount = list.Count;
        int i = 0;
        for (i = 0; i < iNodeCount; ++i)
        {
            if (list[i].iF > node.iF)
            {
                list.Insert(i, node);
                break;
            }
        }
        if (i == iNodeCount)
        {
            list.Insert(i, node);
        }
    }
}
