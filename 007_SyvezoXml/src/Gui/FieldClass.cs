namespace Syvezo.Xml.Gui
{
}
