// Namespaces of the framework that scripts import with `using` but take nothing from here.
namespace Inspiration.Task
{
}

namespace Inspiration.HiddenObject
{
}

namespace Mission
{
}

namespace System.DoubletonBase
{
}
