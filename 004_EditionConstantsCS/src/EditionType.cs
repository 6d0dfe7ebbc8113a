/*
 * Edition kinds; Passive is 3 and Beta follows as 4.
 */
namespace EditionConstantsCS;

public enum EditionType
{
	Retail,
	Passive=3,
	Beta
};
