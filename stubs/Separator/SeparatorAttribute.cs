// Stand-in for the Inspector separator attribute that TrailerManager uses; it draws nothing here.
public class SeparatorAttribute : System.Attribute
{
    public SeparatorAttribute(string title) { }
}
