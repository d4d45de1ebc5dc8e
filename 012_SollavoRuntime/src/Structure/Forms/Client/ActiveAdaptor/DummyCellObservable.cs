/*
 * Provides a cell observable that accepts subscriptions but never produces cells, and that ignores
 * every watch request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Sollavo.Core.UniformId;
using Sollavo.Runtime.Structure.Forms.Active;


namespace Sollavo.Runtime.Structure.Forms.Client.ActiveAdaptor
{


   /// <summary>
   /// A cell observable that never produces cells and watches nothing.
   /// </summary>
   public class DummyCellObservable<TCell> : ICellObservable<TCell>
   {


      /// <summary>
      /// Nothing ever calls OnNext, OnCompleted or OnError on this subject, so subscribers receive
      /// no notifications at all.
      /// </summary>
      readonly Subject<TCell> _subject = new Subject<TCell>();


      public IDisposable Subscribe(IObserver<TCell> observer)
      {
         return _subject.Subscribe(observer);
      }


      public void StartWatching(IEnumerable<IUniformId> ids)
      {
         // nothing
      }


      public void StopWatching(IEnumerable<IUniformId> ids)
      {
         // nothing
      }


      public IEnumerable<IUniformId> Watched
      {
         // Always empty, whatever StartWatching was given.
         get { return Enumerable.Empty<IUniformId>(); }
      }


      public void StopWatchingAll()
      {
         // nothing
      }


   }


}
