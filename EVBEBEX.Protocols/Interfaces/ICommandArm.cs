namespace EVBEBEX.Protocols.Interfaces
{
    /// <summary>
    /// Интерфейс с командами управления ВЗЯТИЕМ/СНЯТИЕМ участков по номеру объекта
    /// </summary>
    public interface ICommandArm
    {
        /// <summary>
        /// Номер объекта переведен на охрану
        /// </summary>
        /// <param name="object_number"></param>
        void CommandToArm(string object_number);
        /// <summary>
        /// Номер объекта переведен на охрану
        /// </summary>
        /// <param name="object_number"></param>
        void CommandToArm(string object_number, int user);
        /// <summary>
        /// Номер объекта переведен на охрану
        /// </summary>
        /// <param name="object_number"></param>
        void CommandToArm(string object_number, int section, int user);
        /// <summary>
        /// Номер объекта снять с охраны
        /// </summary>
        /// <param name="object_number"></param>
        void CommandToDisarm(string object_number);
        /// <summary>
        /// Номер объекта снять с охраны
        /// </summary>
        /// <param name="object_number"></param>
        void CommandToDisarm(string object_number, int user);
        /// <summary>
        /// Номер объекта снять с охраны
        /// </summary>
        /// <param name="object_number"></param>
        void CommandToDisarm(string object_number, int section, int user);
    }
}
