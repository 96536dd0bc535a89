/*
 * Concrete fingerprint view that wraps a Type04 record and adds nothing to Type04Base.
 */
using CyvaTro.Efts.Standard;

namespace CyvaTro.Efts.Typed;

public class Type04Fingerprint(Type04 type04) : Type04Base(type04);
