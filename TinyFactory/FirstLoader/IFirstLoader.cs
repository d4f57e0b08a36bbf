namespace TinyFactory.FirstLoader
{
    // Загрузчик, выполняемый один раз при создании фабрики
    public interface IFirstLoader
    {
        void Execute();
    }
}
