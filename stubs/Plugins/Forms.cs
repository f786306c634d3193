/*
 * Stand-ins for SkiaSharp.Views.Forms (colour conversion) and Unity.ServiceLocation (the Unity
 * adapter for CommonServiceLocator).
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using SkiaSharp;
using Unity;

namespace SkiaSharp.Views.Forms
{
    public static class Extensions
    {
        public static SKColor ToSKColor(this Xamarin.Forms.Color color) =>
            new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
    }
}

namespace Unity.ServiceLocation
{
    public class UnityServiceLocator : ServiceLocatorImplBase
    {
        readonly IUnityContainer container;

        public UnityServiceLocator(IUnityContainer container) { this.container = container; }

        protected override object DoGetInstance(Type serviceType, string key) => container.Resolve(serviceType, key);

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => container.ResolveAll(serviceType);
    }
}
