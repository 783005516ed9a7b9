// Stand-in for SmoothMoves' UserTriggerEvent (plugin not available here): an event a clip sends, with its tag.
namespace SmoothMoves
{
    public partial class UserTriggerEvent
    {
        public string tag;
    }
}
