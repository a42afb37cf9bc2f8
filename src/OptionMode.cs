public enum OptionMode
{
	MainPage,
	GamePage1,
	SmallGamePage1
}
