/*
 * Runs queued callbacks one at a time, in order, on one background thread that starts with the
 * first Enqueue. Enqueue adds each callback under a lock on the queue and signals an auto-reset
 * event. The thread waits for that event or the stop event, empties the queue, and loops until
 * stop is set. A callback that throws records its exception, sets stop, drops pending work and
 * ends the thread. ShutDown sets stop and joins the thread, and Check turns a recorded error or a
 * stop into WorkerStoppedException.
 */
namespace QUARONIX.Components {

  #region Using Directives

  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Threading;

  #endregion

  public sealed class BackgroundQueueWorker : IDisposable {

    /// <summary>
    /// Shared by callers and the worker thread, so every Enqueue and Dequeue locks on it.
    /// </summary>
    private Queue<DWorkCallback> _WorkItems;
    /// <summary>
    /// Manual-reset, so once set it stays set: a stop is permanent for this instance.
    /// </summary>
    private ManualResetEvent _Stop;
    /// <summary>
    /// Auto-reset: several Enqueue calls before the thread wakes leave only one signal, which is
    /// why DoWork empties the whole queue on each wake.
    /// </summary>
    private AutoResetEvent _NewWork;
    private Thread _WorkThread;
    private Exception _Error;

    public BackgroundQueueWorker() {

      _WorkItems = new Queue<DWorkCallback>();

      _Stop    = new ManualResetEvent(false);
      _NewWork = new AutoResetEvent(false);

    }

    public void Dispose() {
      ShutDown(-1);
    }

    public void Enqueue(DWorkCallback work) {

      // After a stop, new work is dropped without any error.
      if (StopRequested == true) {
        return;
      }

      // Double-checked so that two concurrent first calls start only one thread; IsBackground
      // keeps it from holding the process open.
      if (_WorkThread == null) {
        lock (this) {
          if (_WorkThread == null) {
            _WorkThread = new Thread(DoWork);
            _WorkThread.IsBackground = true;
            _WorkThread.Start();
          }
        }
      }

      lock (_WorkItems) {
        _WorkItems.Enqueue(work);
      }

      _NewWork.Set();

    }

    public int Count {
      get { return _WorkItems.Count; }
    }

    private void DoWork() {
      if (Thread.CurrentThread.Name == null) {
        Thread.CurrentThread.Name = typeof(BackgroundQueueWorker).Name;
      }
      WaitHandle[] handles = new WaitHandle[] { _Stop, _NewWork };
      do {
        // After a stop this returns at once, so items queued earlier still run before the loop
        // condition ends the thread.
        WaitHandle.WaitAny(handles);
        while (_WorkItems.Count > 0) {
          try {
            DWorkCallback work;
            lock (_WorkItems) {
              work = _WorkItems.Dequeue();
            }
            work();
          } catch (Exception ex) {
            _Error = ex;
            _Stop.Set();
            _WorkItems.Clear();
            return;
          }
        }
      } while (StopRequested == false);
    }

    private bool StopRequested {
      get { return _Stop.WaitOne(0, false); }
    }

    public bool Stopped {
      get {
        lock (this) {
          // True only when stop was requested and the thread either never started or has finished.
          return (StopRequested == true) && ((_WorkThread == null) || ((_WorkThread.IsAlive == false)));
        }
      }
    }

    public bool ShutDown(int millisecondsTimeout) {
      Thread thread;
      lock (this) {
        _Stop.Set();
        thread = _WorkThread;
      }
      if (thread == null) {
        return true;
      }
      // Dispose passes -1, which waits without limit; otherwise false means the thread was still
      // running when the timeout ran out.
      return thread.Join(millisecondsTimeout);
    }

    /// <summary>
    /// Gets the exception ( which is not thrown from teh checker
    /// ) that caused the worker to stop unexpectedly.
    /// </summary>
    public System.Exception AsyncException {
      get { return _Error; }
    }

    /// <summary>
    /// The error is checked first, so a failing callback is reported with its cause and not as a
    /// plain stop.
    /// </summary>
    public void Check() {
      if (AsyncException != null) {
        throw new WorkerStoppedException("Worker stopped with error.", AsyncException);
      }
      if (Stopped == true) {
        throw new WorkerStoppedException("Worker stopped, probably because it was told to.");
      }
    }
  }
}
