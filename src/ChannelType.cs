/// <summary>
/// Distribution channel of the build (UmengUtils.m_channel); no member is used.
/// </summary>
public enum ChannelType
{
}
