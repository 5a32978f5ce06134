// Stand-in for the graph control library's vertex type. The analytics only hold vertices in
// their call-graph nodes, so this is a plain class.
namespace GraphControl
{
    public class Vertex
    {
    }
}
