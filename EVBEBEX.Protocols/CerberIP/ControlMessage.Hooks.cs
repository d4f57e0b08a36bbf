/*
 * A bodiless partial hook; calls to OnCreated do nothing without an implementation.
 */
namespace EVBEBEX.Protocols.CerberIP
{
    internal partial class ControlMessage
    {
        partial void OnCreated(ControlMessage e);
    }
}
