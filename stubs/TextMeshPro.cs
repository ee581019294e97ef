// Stand-in for TextMeshPro: a UI text that holds its string and renders nothing.
namespace TMPro
{
    public class TextMeshProUGUI
    {
        public string text = "";
    }
}
