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

    public static void Init()
    {
        throw new System.NotImplementedException("issue 14");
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
        throw new System.NotImplementedException("issue 14");
    }
}
