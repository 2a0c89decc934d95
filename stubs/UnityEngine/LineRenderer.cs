// Stand-in for the Unity engine: draws a line through its points; here it only keeps them.
namespace UnityEngine
{
    public class LineRenderer : Behaviour
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }
}
