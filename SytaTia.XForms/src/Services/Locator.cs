using System;
using Unity;

namespace SytaTia.XForms.Services
{
    /// <summary>
    /// The Unity container that hands out the services (one each) and new view models.
    /// </summary>
    public static class Locator
    {
        static readonly IUnityContainer container = new UnityContainer()
            .RegisterSingleton<INavigationService, NavigationService>()
            .RegisterSingleton<IDialogService, DialogService>();

        public static T Resolve<T>() => container.Resolve<T>();

        public static object Resolve(Type type) => container.Resolve(type);
    }
}
