namespace AlarmButtonMonitor.ViewModel
{
    /// <summary>
    /// Helpers shared by the view models.
    /// </summary>
    internal static class Utils
    {
        /// <summary>
        /// Копирует значения свойств одного объекта в другой
        /// </summary>
        internal static void CopyObjectData(object source, object target)
        {
            // Only writable public properties are copied. The target must be of the source's type,
            // or SetValue throws.
            foreach (var property in source.GetType().GetProperties())
            {
                if (property.CanWrite)
                    property.SetValue(target, property.GetValue(source));
            }
        }
    }
}
