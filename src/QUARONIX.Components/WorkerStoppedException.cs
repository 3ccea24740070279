namespace QUARONIX.Components {

  /// <summary>Raised by BackgroundQueueWorker.Check when the worker has stopped.</summary>
  [System.Serializable]
  public class WorkerStoppedException : System.Exception {
    public WorkerStoppedException(string msg) : base(msg) { }

    public WorkerStoppedException(string msg, System.Exception inner) : base(msg, inner) { }
  }
}
