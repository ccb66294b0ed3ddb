namespace ZalriNia;

/// <summary>
/// The type of ConfigureManager's m_NumberInTreeList; nothing in the program reads that field.
/// </summary>
public class BarCode
{
}
