namespace EVBEBEX.Protocols.Bootstrap
{
    // Вызов запуска защиты сборки; делать ему нечего
    internal static class Bootstrapper
    {
        internal static void WarmUp()
        {
        }
    }
}
