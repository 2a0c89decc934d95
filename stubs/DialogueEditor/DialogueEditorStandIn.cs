// Stand-in for the DialogueEditor package that Popup.cs names: nothing of it is called, so it only gives the namespace a type.
namespace DialogueEditor
{
    internal static class DialogueEditorStandIn
    {
    }
}
