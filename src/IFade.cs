/// <summary>
/// フェードの進み具合を持つもの（FadeUI）
/// </summary>
public interface IFade
{
    float Range { get; set; }
}
