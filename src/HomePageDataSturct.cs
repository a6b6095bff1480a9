using System.Collections.Generic;

/// <summary>
/// The tree of starter-pack offers: each node names the shop entry it offers (id) and the next
/// offer after a purchase (yesNode) or without one (noNode). Branch A starts at node 1, branch B
/// at node 2 (drawn at the first start); node 5 follows the old version's pack 31. Nodes 19 and
/// 20 end the branches and offer their pack again and again.
/// </summary>
public class HomePageDataSturct
{
    public class Node
    {
        public int id;
        public int key;
        public Node yesNode;
        public Node noNode;
    }

    private static Dictionary<int, Node> s_nodes;

    public static void Init()
    {
        s_nodes = new Dictionary<int, Node>();
        RestN_A();
        RestN_B();
        SetNode(5, 43, 19, 19);
    }

    /// <summary>
    /// Sets branch A afresh: pack 41, then again pack 41 (node 19).
    /// </summary>
    public static void RestN_A()
    {
        SetNode(1, 41, 19, 19);
        SetNode(19, 41, 19, 19);
    }

    /// <summary>
    /// Sets branch B afresh: pack 42, then again pack 42 (node 20).
    /// </summary>
    public static void RestN_B()
    {
        SetNode(2, 42, 20, 20);
        SetNode(20, 42, 20, 20);
    }

    public static Node GetNode(int nodeKey)
    {
        Node node;
        return s_nodes.TryGetValue(nodeKey, out node) ? node : null;
    }

    private static void SetNode(int key, int id, int yesKey, int noKey)
    {
        Node node = GetOrAdd(key);
        node.id = id;
        node.yesNode = GetOrAdd(yesKey);
        node.noNode = GetOrAdd(noKey);
    }

    private static Node GetOrAdd(int key)
    {
        Node node = GetNode(key);
        if (node == null)
        {
            node = new Node { key = key };
            s_nodes[key] = node;
        }
        return node;
    }
}
