using UnityEngine;

/// <summary>
/// A web strand of the spiders mini-game: SItem keeps the strands that touch it in a serialized
/// list (closeinWebs). The strand itself is scene data; no code reads it.
/// </summary>
public class Spring : MonoBehaviour
{
}
