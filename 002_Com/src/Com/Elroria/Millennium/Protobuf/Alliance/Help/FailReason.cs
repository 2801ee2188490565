namespace Com.Elroria.Millennium.Protobuf.Alliance.Help {
  /// <summary>
  /// Why giving help failed.
  /// </summary>
  public enum FailReason {
    UNKNOWN = 0,
    TASK_FINISHED = 1,
    HELP_LIMIT_REACHED = 2
  }
}
