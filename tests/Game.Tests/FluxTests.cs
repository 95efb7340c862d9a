using System.Collections.Generic;
using Xunit;

public class FluxTests
{
    class Recorder : IMiddleware, IReducer<IState>
    {
        public readonly List<string> Log = new List<string>();
        public readonly List<IAction> Seen = new List<IAction>();

        /// <summary>Renewal is held back; a ShowVideo reaching the reducers dispatches a ShowInterstitial from inside.</summary>
        public bool Handle(IAction action)
        {
            Seen.Add(action);
            Log.Add("middleware");
            return !(action is HintsActions.Renewal);
        }

        public void Handle(IAction action, IStore store, IState state)
        {
            Log.Add(action.GetType().Name);
            if (action is AdvertismentActions.ShowVideo) Flux.Main.Dispatch(new AdvertismentActions.ShowInterstitial());
        }
    }

    [Fact]
    public void DispatchRunsMiddlewaresThenReducersThenSubscribersAndServeOnlyReducers()
    {
        var recorder = new Recorder();
        Flux.Init();
        Flux.StoreCreator<IState>(new MetrikaState(), new IReducer<IState>[] {recorder}, new IMiddleware[] {recorder});
        NotifyDispatch subscriber = state => recorder.Log.Add("notified");
        Flux.Main.AddSubscribe(the_delegate: subscriber);

        Flux.Main.Dispatch(new HintsActions.Use(), new AdvertismentActions.ShowVideo());
        Assert.Equal(new[] {"middleware", "Use", "ShowVideo", "middleware", "ShowInterstitial", "notified", "notified"}, recorder.Log);
        Assert.Equal(FluxUtils.CreateComplexActions(new HintsActions.Use(), new AdvertismentActions.ShowVideo()), recorder.Seen[0]);

        recorder.Log.Clear();
        Flux.Main.Dispatch(new HintsActions.Renewal());
        Flux.Main.Serve(new HintsActions.Use());
        Flux.Main.RmSubscribe(the_delegate: subscriber);
        Flux.Main.Dispatch(new HintsActions.Use());
        Assert.Equal(new[] {"middleware", "Use", "middleware", "Use"}, recorder.Log);
    }
}
