// Stand-in for Unity's Addressables asset loader (UnityEngine.AddressableAssets,
// UnityEngine.ResourceManagement.AsyncOperations). Art is missing here: a load gives blank
// placeholder sprites named after the address and completes at once; a handle stays valid until
// it is released.
using System;
using System.Collections.Generic;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    internal class Operation
    {
        public object result;
        public bool released;
    }

    public struct AsyncOperationHandle<T>
    {
        internal Operation op;
        internal AsyncOperationHandle(Operation o) { op = o; }
        public bool IsValid() { return op != null && !op.released; }
        public T Result { get { return op == null ? default(T) : (T)op.result; } }
        public T WaitForCompletion() { return Result; }
        /// <summary>The load is already done, so a handler runs as soon as it is added.</summary>
        public event Action<AsyncOperationHandle<T>> Completed
        {
            add { value(this); }
            remove { }
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    using UnityEngine.ResourceManagement.AsyncOperations;

    public static class Addressables
    {
        static object Load(Type t, string address)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IList<>))
            {
                Type item = t.GetGenericArguments()[0];
                var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                list.Add(Resources.Placeholder(item, address));
                return list;
            }
            return Resources.Placeholder(t, address);
        }

        public static AsyncOperationHandle<T> LoadAssetAsync<T>(object key)
        {
            return new AsyncOperationHandle<T>(new Operation { result = Load(typeof(T), key.ToString()) });
        }

        public static AsyncOperationHandle<IList<T>> LoadAssetsAsync<T>(object key, Action<T> callback)
        {
            var res = (IList<T>)Load(typeof(IList<T>), key.ToString());
            if (callback != null) foreach (var r in res) callback(r);
            return new AsyncOperationHandle<IList<T>>(new Operation { result = res });
        }

        public static void Release<T>(AsyncOperationHandle<T> handle)
        {
            if (handle.op != null) handle.op.released = true;
        }
    }
}
