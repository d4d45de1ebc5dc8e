/*
 * Presents an observable of active cells as an observable of ICellBase and passes every watch
 * request straight to the inner observable.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Calculation.Values;
using Sollavo.Runtime.Structure.Forms.Active;


namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{


   public class CellObservableAdapter : ICellObservable<ICellBase>
   {


      readonly ICellObservable<IActiveCell> _inner;


      public CellObservableAdapter(ICellObservable<IActiveCell> inner)
      {
         _inner = inner;
      }


      public IDisposable Subscribe(IObserver<ICellBase> observer)
      {
         // Each subscription builds its own Select pipeline, so every cell the inner source emits
         // reaches the observer as a new CellBaseAdapter. Disposing the returned handle ends that
         // pipeline.
         return _inner
            .Select(cd => new CellBaseAdapter(cd))
            .Subscribe(observer);
      }


      public void StartWatching(IEnumerable<IUniformId> ids)
      {
         _inner.StartWatching(ids);
      }


      public void StopWatching(IEnumerable<IUniformId> ids)
      {
         _inner.StopWatching(ids);
      }


      public IEnumerable<IUniformId> Watched { get { return _inner.Watched; } }


      public void StopWatchingAll()
      {
         _inner.StopWatchingAll();
      }


   }


}
