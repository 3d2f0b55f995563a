namespace CabineTRACK.CALVENEX.RGStation
{
  /// <summary>
  /// One selectable code with its data. IsGlaze defaults to false.
  /// </summary>
  public class CodeInfo
  {
    public string Code;
    public string Data1;
    public bool   IsGlaze;

    /// <summary>
    /// Same text as ToString, for example "A1 : Oak".
    /// </summary>
    public string ButtonText { get { return Code + " : " + Data1; } }

    public CodeInfo()
    {
      // default
    }

    public CodeInfo( string Code, string Data1 ) : this( Code, Data1, false )
    {
    }

    public CodeInfo( string Code, string Data1, bool IsGlaze )
    {
      this.Code = Code;
      this.Data1 = Data1;
      this.IsGlaze = IsGlaze;
    }

    public override string ToString()
    {
      return Code + " : " + Data1;
    }
  }
}
