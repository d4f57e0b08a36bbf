/*
 * Declares bodiless partial-method hooks. By C# rules, calls to them are dropped when no
 * implementation is declared.
 */
namespace EVBEBEX.Protocols.Buffering
{
    // Точки расширения конструкторов, реализаций нет
    internal partial class ItemPacketBuffer
    {
        partial void FinishConstruction(ItemPacketBuffer e);

        private sealed partial class ItemSearchContext
        {
            partial void FinishContextConstruction(ItemSearchContext e);
        }
    }
}
