namespace Messaging
{
    internal partial class ControlMessage
    {
        partial void OnCreated(ControlMessage e);
    }
}
