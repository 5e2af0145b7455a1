// Placeholder for the Vectrosity add-on's namespace. The game only imports it (`using Vectrosity;` in IngamePanel.cs)
// and uses nothing from it; a using directive resolves only to a namespace holding a public type of the referenced
// assembly, hence this empty public class.
namespace Vectrosity
{
	public static class VectrosityPlaceholder
	{
	}
}
