using System;
using Beldaria.Initialization;
using Beldaria.Utility;
using UnityEngine;

namespace SausageThrow.Initialization
{
    /// <summary>
    ///  A `MonoBehaviour` that is guaranteed to run after all singletons have been initialized.
    /// </summary>
    public abstract class DependentMonoBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Delayed Awake work queued while the object was inactive. It runs once on the next
        /// OnEnable.
        /// </summary>
        Action _delayedActions = null;
        bool _didAddOnEnableListener = false;
        bool _didAwake = false;
        bool _didEndOfEnabledFrame = false;
        
        /////////////////////////////////
        // Unity Messages
        void Awake()
        {
            NormalAwake();
            
            // Every instance calls Initialize. This relies on D.Initialize doing nothing after the
            // first call.
            D.Initialize();
            // If the game object was activated since the `Invoke` was called, we invoke instantly.
            // Otherwise, we wait to invoke until the gameobject is activated,
            // in `OnEnable`.
            D.InvokeWhenInitialized(() =>
            {
                GuaranteedInvoke(DelayedAwake);
            });
        }

        void Start()
        {
            NormalStart();
            
            D.InvokeWhenInitialized(() =>
            {
                GuaranteedInvoke(DelayedStart);
            });
        }

        /// <summary>
        /// Overriding OnEnable is dangerous.  Use the other events.
        /// </summary>
        protected virtual void OnEnable()
        {
            // Always want to finish the `_delayedActions`
            NormalOnEnable();
            // Queued DelayedAwake and DelayedStart run before DelayedOnEnable. This keeps Awake,
            // Start and Enable in order for objects that were inactive at init.
            _delayedActions?.SafeInvoke();
            _delayedActions = null;

            // The late listener is added at most once. Enables before init that come after the
            // first one do not get their own DelayedOnEnable.
            if (D.didInit)
            {
                // If `DelayedOnEnable` was called while not active, we missed a call.
                // Instead, we wait until we activate, then the `Invoke` will call `_delayedActions`.
                // This check aims to save a coroutine.
                DelayedOnEnable();
            }
            else if (!_didAddOnEnableListener)
            {
                // We only want to add the initialization invocation listener at most once
                D.InvokeWhenInitialized(() =>
                {
                    InvokeIfActive(DelayedOnEnable);
                });
                _didAddOnEnableListener = true;
            }
            
            // Reset so that DelayedOnEndOfFirstUpdate runs again after each re-enable.
            _didEndOfEnabledFrame = false;
        }
        
        void Update()
        {
            if (D.didInit)
            {
                DelayedUpdate();
            }
        }
        
        void FixedUpdate()
        {
            if (D.didInit)
            {
                DelayedFixedUpdate();
            }
        }
        
        void LateUpdate()
        {
            if (D.didInit)
            {
                DelayedLateUpdate();
            }

            // Runs on the first LateUpdate after init following each enable.
            if (D.didInit && !_didEndOfEnabledFrame)
            {
                _didEndOfEnabledFrame = true;
                DelayedOnEndOfFirstUpdate();
            }
        }
        
        /////////////////////////////////
        // Virtual functions - preferred method of overriding since Start and OnEnable cannot

        protected virtual void NormalAwake() { }
        protected virtual void NormalOnEnable() { }
        protected virtual void NormalStart() { }
        protected virtual void NormalOnDestroy() { }
        
        protected virtual void DelayedAwake() { }
        protected virtual void DelayedStart() { }
        protected virtual void DelayedUpdate() { }
        protected virtual void DelayedFixedUpdate() { }
        protected virtual void DelayedLateUpdate() { }
        protected virtual void DelayedOnEnable() { }
        /// <summary>
        /// This invokes at the end of a frame once where OnEnabled is true. 
        /// </summary>
        protected virtual void DelayedOnEndOfFirstUpdate() {}
        
        /////////////////////////////////
        // Private
        void GuaranteedInvoke(Action action)
        {
            // The Unity null check skips components destroyed before initialization finished.
            if(!this)
                return;
            
            if (gameObject.activeInHierarchy)
            {
                action.SafeInvoke();
                _didAwake = true;
            }
            else
            {
                _delayedActions += () =>
                {
                    _didAwake = true;
                    action.SafeInvoke();
                };
            }
        }
        
        void InvokeIfActive(Action action)
        {
            if(!this)
                return;
            
            if (gameObject.activeInHierarchy)
            {
                action.SafeInvoke();
            }
        }

        void OnDestroy()
        {
            NormalOnDestroy();
            // Unsubscribe-style cleanup runs only if DelayedAwake actually ran, so it never undoes
            // setup that never happened.
            if (_didAwake)
            {
                OnDestroyedAfterAwake();
            }
        }
        
        protected virtual void OnDestroyedAfterAwake() { }
    }
}
