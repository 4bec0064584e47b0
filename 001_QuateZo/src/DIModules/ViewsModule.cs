using Ninject.Modules;

namespace QuateZo.DIModules
{
	public class ViewsModule : NinjectModule
	{
		public override void Load()
		{
			// Singleton: every resolve of ShellView returns the same window.
			Bind<ShellView>().ToSelf().InSingletonScope();
		}
	}
}
