/*
 * Holds a code, its description and a glaze flag; ButtonText and ToString both give "Code :
 * Description", so a code "A1" with description "Oak" reads "A1 : Oak".
 */
namespace CabineTRACK.CALVENEX.RGStation
{
  public class CodeInfo
  {
    public string Code;
    public string CodeDescription;
    public bool   IsGlaze;

    public string ButtonText { get { return Code + " : " + CodeDescription; } }

    public CodeInfo()
    {
      // default
    }

    /// <summary>
    /// IsGlaze defaults to false here.
    /// </summary>
    public CodeInfo( string Code, string CodeDescription ) : this( Code, CodeDescription, false )
    {
    }

    public CodeInfo( string Code, string CodeDescription, bool IsGlaze )
    {
      this.Code = Code;
      this.CodeDescription = CodeDescription;
      this.IsGlaze = IsGlaze;
    }

    public override string ToString()
    {
      return Code + " : " + CodeDescription;
    }
  }
}
