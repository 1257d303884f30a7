/*
 * An Element subtype that adds no members of its own.
 */
using UnityEngine;
using QuaroRio.Application.Level;

namespace QuaroRio.Application.Entities
{
    public class Obstacle : Element
    {
    }
}
