#include "lin_driver_types.h"
