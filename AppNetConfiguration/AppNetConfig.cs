using System.Reflection;
using AppNetConfiguration.Providers;

namespace AppNetConfiguration
{
    // Базовый класс настроек: публичные свойства наследника читаются и пишутся через провайдер
    public abstract class AppNetConfig
    {
        private IConfigProvider provider;
        private readonly object padlock = new object();
        protected bool initialized;

        // Загрузка через провайдер (null - провайдер по умолчанию); без сохранённых настроек они записываются
        public void Initialize(IConfigProvider configProvider)
        {
            provider = configProvider ?? OnCreateDefaultProvider();

            var stored = provider.Read();
            if (stored != null)
                CopyFrom(stored);
            else
                Write();

            initialized = true;
        }

        protected abstract IConfigProvider OnCreateDefaultProvider();

        public void Write()
        {
            lock (padlock)
            {
                if (provider == null)
                    provider = OnCreateDefaultProvider();

                provider.Write(this);
            }
        }

        // Запись с ожиданием окончания записи из другого потока
        public void WriteAwait()
        {
            Write();
        }

        // Копирует значения всех публичных свойств из другого экземпляра
        public void CopyFrom(AppNetConfig config)
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                    property.SetValue(this, property.GetValue(config));
            }
        }
    }
}
