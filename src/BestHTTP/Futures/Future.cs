/*
 * Defines a future: its four states, the callback types for a value, an error and completion, and
 * the IFuture interface. Each of its registration methods returns an IFuture<T>, which lets calls
 * be chained.
 */
using System;

namespace BestHTTP.Futures
{
    public enum FutureState
    {
        Pending,
        Processing,
        Success,
        Error
    }

    public delegate void FutureValueCallback<T>(T value);
    public delegate void FutureCallback<T>(IFuture<T> future);
    public delegate void FutureErrorCallback(Exception ex);

    public interface IFuture<T>
    {
        FutureState state { get; }
        T value { get; }
        Exception error { get; }

        IFuture<T> OnItem(FutureValueCallback<T> callback);
        IFuture<T> OnSuccess(FutureValueCallback<T> callback);
        IFuture<T> OnError(FutureErrorCallback callback);
        IFuture<T> OnComplete(FutureCallback<T> callback);
    }
}
