/// <summary>
/// 客显屏指示灯状态（ESC s n 的 n）
/// </summary>
public enum 指示灯状态 : byte { 待机 = (byte)'0', 单价 = (byte)'1', 合计 = (byte)'2', 收款 = (byte)'3', 找零 = (byte)'4' }
