/*----------------------------------------------------------------------------*/
/** 
* \file         lin_diagnose.c
* \brief        LIN diagnose
* \details      Empty: no LIN bus is configured.
* \author       LDF Interpreter
*
*/
/*----------------------------------------------------------------------------*/
#include "lin_diagnose.h"
