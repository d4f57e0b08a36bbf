namespace EVBEBEX.Protocols.Interfaces
{
    /// <summary>
    /// Интерфейс с командами управления ВЫХОДОМ по номеру объекта
    /// </summary>
    public interface ICommandOut
    {
        /// <summary>
        /// Включить номер выхода объекта
        /// </summary>
        /// <param name="object_number"></param>
        void CommandOutOn(string object_number, int out_number);
        /// <summary>
        /// Выключить номер выхода объекта
        /// </summary>
        /// <param name="object_number"></param>
        void CommandOutOff(string object_number, int out_number);
    }
}
