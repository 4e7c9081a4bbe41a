/*
 * A result that exposes its Status, and a callback typed to receive such a result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result {
        Status getStatus ();
    }

    public interface ResultCallback<R> where R : Result {
        void onResult (R result);
    }
}
