namespace ItemPacketBuffering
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

namespace Bootstrap
{
    // Вызов запуска защиты сборки; делать ему нечего
    internal static class Bootstrapper
    {
        internal static void WarmUp()
        {
        }
    }
}
