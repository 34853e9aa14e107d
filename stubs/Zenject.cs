// Stand-in for Zenject: [Inject] fields (private ones too), a container with Bind<T>().To<U>(),
// FromComponentInNewPrefab, AsSingle and AsTransient, MonoInstaller, a SceneContext that runs its
// installers and injects every behaviour of the scene when it wakes, and ZenAutoInjecter, which
// injects a prefab's instance made outside the container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// Only fields can carry [Inject] here and Inject fills only fields; Zenject also injects
    /// through constructors, methods and properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class InjectAttribute : Attribute { }

    public class Binder<TContract>
    {
        internal Type concrete = typeof(TContract);
        internal GameObject prefab;
        internal bool single;
        internal object instance;

        public Binder<TContract> To<TConcrete>() where TConcrete : TContract
        {
            concrete = typeof(TConcrete);
            return this;
        }

        public Binder<TContract> FromComponentInNewPrefab(GameObject prefabToCopy)
        {
            prefab = prefabToCopy;
            return this;
        }

        public void AsSingle() => single = true;
        public void AsTransient() => single = false;
    }

    public class DiContainer
    {
        readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public Binder<TContract> Bind<TContract>()
        {
            var binder = new Binder<TContract>();
            // Binding a contract again replaces its earlier binding, whereas Zenject keeps both
            // and throws when a single instance of that contract is resolved.
            bindings[typeof(TContract)] = () =>
            {
                if (binder.single && binder.instance != null)
                    return binder.instance;
                object made;
                if (binder.prefab != null)
                {
                    GameObject go = UnityEngine.Object.Instantiate(binder.prefab);
                    InjectGameObject(go);
                    made = go.GetComponent(typeof(TContract));
                }
                else
                {
                    // Needs a parameterless constructor, since no constructor arguments are
                    // resolved here; Zenject fills them from the container.
                    made = Activator.CreateInstance(binder.concrete);
                    Inject(made);
                }
                if (binder.single)
                    binder.instance = made;
                return made;
            };
            return binder;
        }

        public object Resolve(Type contract) => bindings.TryGetValue(contract, out Func<object> make)
            ? make()
            : throw new InvalidOperationException("Unable to resolve " + contract.Name);

        public void Inject(object target)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(InjectAttribute)))
                        f.SetValue(target, Resolve(f.FieldType));
                }
            }
        }

        public void InjectGameObject(GameObject go)
        {
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
                Inject(b);
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        public DiContainer Container { get; internal set; }
        public abstract void InstallBindings();
    }

    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public DiContainer Container { get; private set; }

        void Awake()
        {
            Container = new DiContainer();
            foreach (MonoInstaller installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (GameObject root in EngineHost.objects.Where(go => go.transform.parent == null && !go.asset).ToList())
                Container.InjectGameObject(root);
        }
    }

    public class ZenAutoInjecter : MonoBehaviour
    {
        void Awake()
        {
            FindObjectOfType<SceneContext>().Container.InjectGameObject(gameObject);
        }
    }
}
