/*
 * Serializable list of video ad suppliers with one member, at value 0.
 */
using System;

[Serializable]
public enum VideoAdSupplierType
{
    Applovin,
}
