namespace AppNetConfiguration.Providers
{
    // Хранилище настроек
    public interface IConfigProvider
    {
        // Сохранённые настройки или null, если их нет
        AppNetConfig Read();

        void Write(AppNetConfig config);
    }
}
