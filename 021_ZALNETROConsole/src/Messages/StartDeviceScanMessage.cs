using ZALNETRO.Enums;
using System;

namespace ZALNETRO.Console.Messages
{
  /// <summary>
  /// Message for device scan start operation.
  /// </summary>
  class StartDeviceScanMessage
  {
    /// <summary>
    /// Gets requested device type for scanning.
    /// </summary>
    public DeviceType Type { get; private set; }
    /// <summary>
    /// Gets unique identifier of the requested scan.
    /// </summary>
    public Guid? ScanId { get; private set; }

    /// <summary>
    /// Создает сообщение.
    /// </summary>
    /// <param name="type">Device type for scanning.</param>
    /// <param name="scanId">Unique identifier of the requested scan.</param>
    public StartDeviceScanMessage(DeviceType type, Guid? scanId = null)
    {
      // Type and ScanId are set only here, so a message never changes after it is sent to its
      // receivers.
      Type = type;
      // ScanId stays null when the caller passes none, so a receiver must allow a scan with no
      // identifier.
      ScanId = scanId;
    }
  }
}
