/// <summary>
/// The tree of starter-pack offers: each node names the next offer after a purchase (yesNode) or
/// without one (noNode).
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

    private static System.Collections.Generic.Dictionary<int, Node> s_nodes;

    /// <summary>
    /// Starts the tree empty: the offers themselves are issue 14's, and with no node the offer
    /// stays closed (HomepageGiftDataModule.InitData).
    /// </summary>
    public static void Init()
    {
        s_nodes = new System.Collections.Generic.Dictionary<int, Node>();
    }

    public static void RestN_A()
    {
        throw new System.NotImplementedException("issue 14");
    }

    public static void RestN_B()
    {
        throw new System.NotImplementedException("issue 14");
    }

    public static Node GetNode(int nodeKey)
    {
        Node node;
        return s_nodes.TryGetValue(nodeKey, out node) ? node : null;
    }
}
