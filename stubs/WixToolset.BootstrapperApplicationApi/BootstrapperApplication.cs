// Stands in for the WiX engine API (WixToolset.BootstrapperApplicationApi): the base class of a
// bootstrapper application, with the engine events that it attaches to.
using System;
using System.Collections.Generic;

namespace WixToolset.BootstrapperApplicationApi
{
    public abstract class BootstrapperApplication
    {
        private readonly Dictionary<Type, Delegate> _handlers = new Dictionary<Type, Delegate>();

        public event EventHandler<DetectBeginEventArgs> DetectBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<DetectRelatedBundleEventArgs> DetectRelatedBundle { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<DetectRelatedMsiPackageEventArgs> DetectRelatedMsiPackage { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<DetectPackageCompleteEventArgs> DetectPackageComplete { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<DetectCompleteEventArgs> DetectComplete { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<DetectUpdateBeginEventArgs> DetectUpdateBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<PlanBeginEventArgs> PlanBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<PlanPackageBeginEventArgs> PlanPackageBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<PlanMsiFeatureEventArgs> PlanMsiFeature { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<PlanRelatedBundleEventArgs> PlanRelatedBundle { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<PlanCompleteEventArgs> PlanComplete { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ApplyBeginEventArgs> ApplyBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ElevateBeginEventArgs> ElevateBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<RegisterBeginEventArgs> RegisterBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ProgressEventArgs> Progress { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CacheBeginEventArgs> CacheBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CachePackageBeginEventArgs> CachePackageBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CacheAcquireBeginEventArgs> CacheAcquireBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CacheAcquireResolvingEventArgs> CacheAcquireResolving { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CacheAcquireProgressEventArgs> CacheAcquireProgress { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CacheAcquireCompleteEventArgs> CacheAcquireComplete { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CacheVerifyBeginEventArgs> CacheVerifyBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CacheVerifyCompleteEventArgs> CacheVerifyComplete { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<CacheCompleteEventArgs> CacheComplete { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ExecutePackageBeginEventArgs> ExecutePackageBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ExecuteProgressEventArgs> ExecuteProgress { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ExecuteMsiMessageEventArgs> ExecuteMsiMessage { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ExecuteFilesInUseEventArgs> ExecuteFilesInUse { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ExecutePackageCompleteEventArgs> ExecutePackageComplete { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ExecuteCompleteEventArgs> ExecuteComplete { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<LaunchApprovedExeBeginEventArgs> LaunchApprovedExeBegin { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ErrorEventArgs> Error { add { Add(value); } remove { Remove(value); } }
        public event EventHandler<ApplyCompleteEventArgs> ApplyComplete { add { Add(value); } remove { Remove(value); } }

        /// <summary>Hands the application its engine and the command it was started with.</summary>
        protected internal virtual void OnCreate(IEngine engine, IBootstrapperCommand command) { }

        /// <summary>Runs the application; the engine quits once it returns.</summary>
        protected internal abstract void Run();

        /// <summary>Raises the event that takes these arguments, and returns them with the handlers' answers.</summary>
        internal T Raise<T>(T args) where T : EventArgs
        {
            // In this stub, handlers run only when code calls Raise. In WiX, the engine itself
            // raises these events through its callbacks during detect, plan and apply.
            Delegate handler;
            lock (_handlers)
            {
                _handlers.TryGetValue(typeof(T), out handler);
            }
            ((EventHandler<T>)handler)?.Invoke(this, args);
            return args;
        }

        private void Add<T>(EventHandler<T> value)
        {
            lock (_handlers)
            {
                _handlers.TryGetValue(typeof(T), out var handler);
                _handlers[typeof(T)] = Delegate.Combine(handler, value);
            }
        }

        private void Remove<T>(EventHandler<T> value)
        {
            lock (_handlers)
            {
                _handlers.TryGetValue(typeof(T), out var handler);
                _handlers[typeof(T)] = Delegate.Remove(handler, value);
            }
        }
    }
}
