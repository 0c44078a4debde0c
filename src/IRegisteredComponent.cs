/*
 * Declares callback signatures for ad and purchase notifications, and an interface that reports a
 * component's registered base class type.
 */
using System;

public delegate void TiredOfAdsDismissDelegate();
public delegate void UserPurchaseCompleteDelegate(bool success);
public delegate void UserPurchasedRemoveAdsDelegate(bool success);


public interface IRegisteredComponent {
  System.Type GetRegisteredComponentBaseClassType();
}
