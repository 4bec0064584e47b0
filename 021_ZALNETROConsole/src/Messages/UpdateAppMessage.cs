namespace ZALNETRO.Console.Messages
{
  /// <summary>
  /// Сообщение для операции обновления программы.
  /// </summary>
  class UpdateAppMessage
  {
    /// <summary>
    /// Перечисление типов обновления.
    /// </summary>
    public enum UpdateType
    {
      /// <summary>
      /// Обновление программы.
      /// </summary>
      Application,
      /// <summary>
      /// Обновление базы знаний.
      /// </summary>
      Definitions
    }

    /// <summary>
    /// Возвращает тип обновления.
    /// </summary>
    public UpdateType Type
    {
      // The setter is private, so the update type is fixed once the message is built.
      get; private set;
    }

    /// <summary>
    /// Создает сообщение.
    /// </summary>
    /// <param name="type">Тип обновления.</param>
    public UpdateAppMessage(UpdateType type)
    {
      // The type is the only payload, and receivers choose between an application update and a
      // definitions update from it alone.
      Type = type;
    }
  }
}
