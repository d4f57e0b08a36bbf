using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Общая информация об этой сборке предоставляется следующим набором
// набора атрибутов. Измените значения этих атрибутов,
// чтобы изменить информацию, связанную со сборкой.
[assembly: AssemblyTitle("EVBEBEX.Protocols")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Sample Vendor")]
[assembly: AssemblyProduct("")]
[assembly: AssemblyCopyright("Copyright © Sample Vendor 2024")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Установка значения False для параметра ComVisible делает типы в этой сборки невидимыми
// для компонентов COM. Если необходимо обратиться к типу в этой сборке через
// COM, задайте для атрибута ComVisible значение TRUE для этого типа.
[assembly: ComVisible(false)]
[assembly: InternalsVisibleTo("AlarmButtonMonitor.Tests")]

// Следующий GUID предназначен для ID typelib, если этот проект будет показан для COM
[assembly: Guid("f31b2007-87ce-4c05-9c7d-e689eef8f631")]

// Сведения о версии сборки состоят из следующих четырех значений:
//
//      Основной номер версии
//      Дополнительный номер версии
//      Номер построения
//      Редакция
//
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
