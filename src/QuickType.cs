/// <summary>
/// Row kinds of the quick menu: a Main row folds its Sub rows open, a Quick row moves at once.
/// Max stands for "the row's own type" where QuickMenuItem.Apply is given no other.
/// </summary>
public enum QuickType
{
	Main = 0,
	Sub,
	Quick,
	Max,
}
