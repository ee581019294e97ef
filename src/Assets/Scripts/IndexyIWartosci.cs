/// <summary>
/// Pairs a list position with the value found there, passed between rotor stages.
/// </summary>
public class IndexyIWartosci
{
    public int index;
    public int value;

    public IndexyIWartosci(int NewIndex, int NewValue)
    {
        index = NewIndex;
        value = NewValue;
    }
}
