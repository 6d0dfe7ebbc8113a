/*
 * Each adapter creates its own Unity container, so registrations made through one instance are
 * never visible to another; both methods forward directly to it.
 */
using Unity;

namespace ObsaDex.DependencyInjection
{
	/// <summary>
	/// Serves IDependencyContainer from a Unity container.
	/// </summary>
	public class UnityContainerAdapter : IDependencyContainer
	{
		private readonly IUnityContainer _container = new UnityContainer();

		public T Resolve<T>()
		{
			return _container.Resolve<T>();
		}

		public void RegisterType<TFrom, TTo>() where TTo : TFrom
		{
			_container.RegisterType<TFrom, TTo>();
		}
	}
}
