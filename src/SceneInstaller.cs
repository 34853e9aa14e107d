/*
 * Registers the scene's Zenject bindings: interfaces map to their implementations, and the pooling
 * and audio managers come from new prefab instances.
 */
using UnityEngine;
using Zenject;

public class SceneInstaller : MonoInstaller
{
    // DONT CHANGE THE ORDER OF INJECT

    // Object Pool Prefab
    [SerializeField] GameObject ObjectPoolingPrefab;

    // Audio Prefab
    [SerializeField] GameObject AudioManagerPrefab;

    public override void InstallBindings()
    {
        // AsSingle shares one InputManager, so callbacks registered anywhere fire on every
        // OnPlayerHook call.
        Container.Bind<IInputManager>().To<InputManager>().AsSingle();

        // normal instantiate because we have assets structure
        Container.Bind<ObjectPooling>().
            FromComponentInNewPrefab(ObjectPoolingPrefab).
            AsSingle();

        // AsTransient gives each injection site its own HookSystem, with separate state.
        Container.Bind<IHookSystem>().To<HookSystem>().AsTransient();

        Container.Bind<IAnimationSystem>().To<AnimationSystem>().AsTransient();

        Container.Bind<IShopManager>().To<ShopManager>().AsSingle();

        Container.Bind<IInventorySystem>().To<InventorySystem>().AsTransient();

        Container.Bind<IUseItem>().To<UseItemSystem>().AsTransient();

        Container.Bind<AudioManager>().
            FromComponentInNewPrefab(AudioManagerPrefab).
            AsSingle();

    }
}
