/*
 * Base exception of the authentication errors, carrying only a message.
 */
using System;

namespace VelroNix.Model;

public class DomainException:Exception
{
    public DomainException(string message) : base(message)
    {
    }
}
