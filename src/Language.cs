// Languages of the text files under Resources/Language.
public enum Language {
	English,
	Vietnamese
}
