/*
 * Turns a view model into a prefab view. Load first asks an optional custom resolver for a prefab
 * name, then falls back to DefaultViewResolver. That resolver reads AttachViewAttribute or
 * AttachViewResolverAttribute from the model's type and caches the result per type.
 * PrefabViewLoader then loads the prefab from Resources and caches its IView<IHasKey> by name. All
 * these caches are static, so every caller shares them. The result is the prefab's component, not
 * an instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Arch.View.Resolvers
{
	public static class ViewLoader
	{
		public static IView<IHasKey> Load(IHasKey viewModel, IViewResolver customResolver = null)
		{
			string prefabName = null;
			if (customResolver != null)
			{
				 prefabName = customResolver.Resolve(viewModel);
			}

			if (prefabName == null)
			{
				prefabName = DefaultViewResolver.Instance.Resolve(viewModel);
			}

			if (prefabName == null)
			{
				// Only reached when neither resolver returns a name; a custom resolver that
				// returns null hands the model to the default resolver.
				throw new Exception($"Failed to resolve view for '{viewModel.GetType().Name}'. Missing AttachViewAttribute?");
			}
			
			// Can be null when the prefab or its view component is missing; that failure is logged
			// rather than thrown, and is not cached, so it is tried again on the next call.
			return m_loader.LoadView(prefabName);
		}
		
		static PrefabViewLoader m_loader = new PrefabViewLoader();
	}

	internal class PrefabViewLoader
	{
		public IView<IHasKey> LoadView(string prefabName)
		{
			IView<IHasKey> view;
			if (m_viewCache.TryGetValue(prefabName, out view))
				return view;

			var prefab = Resources.Load(prefabName) as GameObject;
			if (prefab == null)
			{
				Debug.LogErrorFormat("Failed to load prefab '{0}'", prefabName);
				return null;
			}

			var prefabView = prefab.GetComponent<IView>();
			if (prefabView == null)
			{
				Debug.LogErrorFormat("Failed to get IView from prefab '{0}'", prefabName);
				return null;
			}

			// A prefab whose view handles some other model type has an IView but fails this cast.
			view = prefabView as IView<IHasKey>;
			if (view == null)
			{
				Debug.LogErrorFormat("Failed to get IView<IHasKey> from prefab '{0}'. Missing KeyedUIView?", prefabName);
				return null;
			}

			m_viewCache.Add(prefabName, view);

			return view;
		}

		private readonly Dictionary<string, IView<IHasKey>> m_viewCache = new Dictionary<string, IView<IHasKey>>();
	}

	internal class DefaultViewResolver : IViewResolver
	{
		public static readonly DefaultViewResolver Instance = new DefaultViewResolver();

		private static Dictionary<Type, string> m_typeToName = new Dictionary<Type, string>();
		private static Dictionary<Type, IViewResolver> m_typeToResolver = new Dictionary<Type, IViewResolver>();

		public string Resolve(IHasKey viewModel)
		{
			var type = viewModel.GetType();
			string name;
			if (m_typeToName.TryGetValue(type, out name))
				return name;

			IViewResolver resolver;
			// Resolver instances are cached per type but called for each model, so their answer
			// may differ between instances of one type.
			if (m_typeToResolver.TryGetValue(type, out resolver))
				return resolver.Resolve(viewModel);

			var attachView = TryGetAttribute<AttachViewAttribute>(type);
			if (attachView != null)
			{
				name = attachView.PrefabName;
				m_typeToName.Add(type, name);
				return name;
			}

			var attachViewResolver = TryGetAttribute<AttachViewResolverAttribute>(type);
			if (attachViewResolver != null)
			{
				// Requires a public parameterless constructor. If the created object is no
				// IViewResolver, the failure is logged and nothing is cached, so it is attempted
				// again next time.
				resolver = Activator.CreateInstance(attachViewResolver.ResolverType) as IViewResolver;
				if (resolver == null)
				{
					Debug.LogErrorFormat("Failed to create resolver for '{0}'", type.Name);
					return null;
				}
				else
				{
					m_typeToResolver.Add(type, resolver);
				}

				return resolver.Resolve(viewModel);
			}

			return null;
		}

		private static T TryGetAttribute<T>(Type type) where T : Attribute
		{
			// Inherited attributes are ignored: a subclass of an attributed model type resolves to
			// nothing.
			var attributes = type.GetCustomAttributes(typeof(T), false);
			return (attributes.Length == 0) ? default(T) : (T) attributes[0];
		}
	}
}
