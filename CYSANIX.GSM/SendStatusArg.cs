namespace CYSANIX.GSM
{
    /// <summary>
    /// Результат отправки сообщения
    /// </summary>
    public class SendStatusArg
    {
        /// <summary>
        /// Статус отправки
        /// </summary>
        public MessageSendStatus Status { get; set; } = MessageSendStatus.Error;

        /// <summary>
        /// ID отправляемого сообщения
        /// </summary>
        public int MessageID { get; set; } = -1;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="s">Статус</param>
        /// <param name="ind">ID сообщения</param>
        public SendStatusArg(MessageSendStatus s, int ind)
        {
            // The only constructor always overwrites the Error and -1 defaults, so an instance
            // keeps them only if the caller passes them.
            this.Status = s;
            this.MessageID = ind;
        }
    }
}
