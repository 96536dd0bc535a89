/*
 * Concrete fingerprint view that wraps a Type07 record and adds nothing to Type04Base.
 */
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public class Type07Fingerprint(Type07 type07) : Type04Base(type07);
